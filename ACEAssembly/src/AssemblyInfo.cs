using System;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Caste.Graphics.Shared;
using PRIRETIA.ACE.CLI.Aspect.OverDrive3.Graphics.Shared;
using PRIRETIA.ACE.CLI.Aspect.DisplaysColour2.Graphics.Shared;

namespace ACEAssembly
{
	/// Assembly Info
	public class AssemblyInfo
	{
		#region Defines
		private const string FORM_NAME = "ACEBridgeTest";  
		private const string RUNTIME_NAME = "Runtime";  
		#endregion

		#region Private Data Members
		private IComponent iRuntime;
		private ICaste icaste;
		private SCaste sCaste;
		private SOverDrive3 sOverDrive3;
		private SDisplaysColour2 sDisplaysColour2;
		private object PleaseExitWasCalledObject = new object();
		#endregion

		#region Public Data Members
		public DisplayColorProfile[] DesktopAttribute; 
		public bool bCanOverDrive;
		#endregion

		#region Constructor / Destructor
		/// ASM Constructor
		public AssemblyInfo() 
		{

			try
			{
				#region Setup Message Log
				try
				{
					Communications.Initialize(false, FORM_NAME);
				}
				catch(Exception Exception)
				{
					LogMessages.Exception(Exception);
				}
				#endregion

				if(ConnectToRuntime())
				{
				    lock(PleaseExitWasCalledObject)
				    {
						if(DesktopAttribute == null)	// ensure constructor ran only one time
						{
							DesktopAttribute = new DisplayColorProfile[6]{
							new DisplayColorProfile("Default",		0, 0, 0, 100, 100, 100, 1.0f, 1.0f, 1.0f, 0, 0, 0, 100, 100, 100, 1.0f, 1.0f, 1.0f),
							new DisplayColorProfile("Vivid",			0, 0, 0, 128, 128, 128, 1.1f, 1.1f, 1.1f, 0, 0, 0, 128, 128, 128, 1.1f, 1.1f, 1.1f),
							new DisplayColorProfile("Enrichment",	4, 4, 4, 136, 136, 136, 1.2f, 1.2f, 1.2f, 4, 4, 4, 136, 136, 136, 1.2f, 1.2f, 1.2f),
						    new DisplayColorProfile("Web & Document",-3,-3,-3, 117, 117, 117, 0.7f, 0.7f, 0.7f, -3,-3,-3, 117, 117, 117, 0.7f, 0.7f, 0.7f),
							new DisplayColorProfile("Bright Scenery",-4,-4,-4, 126, 126, 126, 0.9f, 0.9f, 0.9f, -4,-4,-4, 126, 126, 126, 0.9f, 0.9f, 0.9f),
							new DisplayColorProfile("Dark Scenery",12, 12, 12, 144, 144, 144, 1.3f, 1.3f, 1.3f, 12, 12, 12, 144, 144, 144, 1.3f, 1.3f, 1.3f)
	    					};

							DesktopAttribute[0].SetBrightnessRedCurrent(DesktopAttribute[0].GetBrightnessRed());
							DesktopAttribute[0].SetBrightnessGreenCurrent(DesktopAttribute[0].GetBrightnessGreen());
							DesktopAttribute[0].SetBrightnessBlueCurrent(DesktopAttribute[0].GetBrightnessBlue());

							DesktopAttribute[0].SetContrastRedCurrent(DesktopAttribute[0].GetContrastRed());
							DesktopAttribute[0].SetContrastGreenCurrent(DesktopAttribute[0].GetContrastGreen());
							DesktopAttribute[0].SetContrastBlueCurrent(DesktopAttribute[0].GetContrastBlue());	

							DesktopAttribute[0].SetGammaRedCurrent(DesktopAttribute[0].GetGammaRed());
							DesktopAttribute[0].SetGammaGreenCurrent(DesktopAttribute[0].GetGammaGreen());
							DesktopAttribute[0].SetGammaBlueCurrent(DesktopAttribute[0].GetGammaBlue());	

							DesktopAttribute[0].Set3DFullScreenBrightnessRedCurrent(DesktopAttribute[0].Get3DFullScreenBrightnessRed());
							DesktopAttribute[0].Set3DFullScreenBrightnessGreenCurrent(DesktopAttribute[0].Get3DFullScreenBrightnessGreen());
							DesktopAttribute[0].Set3DFullScreenBrightnessBlueCurrent(DesktopAttribute[0].Get3DFullScreenBrightnessBlue());

							DesktopAttribute[0].Set3DFullScreenContrastRedCurrent(DesktopAttribute[0].Get3DFullScreenContrastRed());
							DesktopAttribute[0].Set3DFullScreenContrastGreenCurrent(DesktopAttribute[0].Get3DFullScreenContrastGreen());
							DesktopAttribute[0].Set3DFullScreenContrastBlueCurrent(DesktopAttribute[0].Get3DFullScreenContrastBlue());	

							DesktopAttribute[0].Set3DFullScreenGammaRedCurrent(DesktopAttribute[0].Get3DFullScreenGammaRed());
							DesktopAttribute[0].Set3DFullScreenGammaGreenCurrent(DesktopAttribute[0].Get3DFullScreenGammaGreen());
							DesktopAttribute[0].Set3DFullScreenGammaBlueCurrent(DesktopAttribute[0].Get3DFullScreenGammaBlue());	
						}

						if(null != iRuntime)
						{
							string currentLanguageCode = iRuntime.Language.Code;
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.Name != currentLanguageCode)
							{
								System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentLanguageCode, false);
							}
						}
					}  
				}				
			}
			catch(Exception Exception)
			{
				LogMessages.Exception(Exception);
			}
		}
		#endregion

		#region Methods
		private bool ConnectToRuntime()
		{
			bool bConnected = false;

			try
			{
				iRuntime = Communications.ConnectToObject(RUNTIME_NAME) as IComponent;

				if(null != iRuntime)
				{
					sCaste = iRuntime.GetSCaste(SGraphicsCaste.CasteName);
					if(null != sCaste)
					{
						icaste = sCaste.ICaste;
						if(null != icaste)
						{
							SAdapter[] sAdapter = icaste.GetSAdapters();
							foreach(SAdapter adapter in sAdapter)
							{
								SAspect DisplaysColour2 = adapter.IAdapter.GetSAspect(SDisplaysColour2.AspectName);
								SAspect OverDrive3 = adapter.IAdapter.GetSAspect(SOverDrive3.AspectName);
								if(null != OverDrive3 && null != DisplaysColour2)
								{
									sDisplaysColour2 = DisplaysColour2 as SDisplaysColour2;
									sOverDrive3 = OverDrive3 as SOverDrive3;
									bConnected = true;
									bCanOverDrive = true;
									break;
								}
								else if(null == OverDrive3 && null != DisplaysColour2)
								{
									sDisplaysColour2 = DisplaysColour2 as SDisplaysColour2;
									bConnected = true;
									bCanOverDrive = false;
									break;
								}
							}
						}
						else
							LogMessages.LogError("No SCaste.ICaste");
					}		
					else
						LogMessages.LogError("No SCaste");
				}
				else
					LogMessages.LogError("Can't connect to Runtime");

			}
			catch(Exception e)
			{
				LogMessages.Exception(e);
			}

			if(false == bConnected)
				LogMessages.LogError("PRIRETIA ACE Runtime not found!");

			return bConnected;

		}
	    #endregion

		#region Exposed Methods 
		public void SetVIVIDStatus(int nIndex)
		{
			if(null != sDisplaysColour2)
			{
				DesktopAttribute[0].SetNSelectedItem(nIndex);

				///DesktopSetting
				ColourSetting cs = sDisplaysColour2.Desktop.Control.Requested;
				cs.Brightness_Red = DesktopAttribute[nIndex].GetBrightnessRed();
				cs.Brightness_Green = DesktopAttribute[nIndex].GetBrightnessGreen();
				cs.Brightness_Blue = DesktopAttribute[nIndex].GetBrightnessBlue();

				cs.Contrast_Red = DesktopAttribute[nIndex].GetContrastRed();
				cs.Contrast_Green = DesktopAttribute[nIndex].GetContrastGreen();
				cs.Contrast_Blue = DesktopAttribute[nIndex].GetContrastBlue();
				cs.Gamma_Red = DesktopAttribute[nIndex].GetGammaRed();
				cs.Gamma_Green = DesktopAttribute[nIndex].GetGammaGreen();
				cs.Gamma_Blue = DesktopAttribute[nIndex].GetGammaBlue();

				sDisplaysColour2.Desktop.Control.Requested = cs;
				sDisplaysColour2.IAspect.Put(sDisplaysColour2);

				///FullScreen
				cs = sDisplaysColour2.FullScreen3D.Control.Requested;
				cs.Brightness_Red = DesktopAttribute[nIndex].Get3DFullScreenBrightnessRed();
				cs.Brightness_Green = DesktopAttribute[nIndex].Get3DFullScreenBrightnessGreen();
				cs.Brightness_Blue = DesktopAttribute[nIndex].Get3DFullScreenBrightnessBlue();

				cs.Contrast_Red = DesktopAttribute[nIndex].Get3DFullScreenContrastRed();
				cs.Contrast_Green = DesktopAttribute[nIndex].Get3DFullScreenContrastGreen();
				cs.Contrast_Blue = DesktopAttribute[nIndex].Get3DFullScreenContrastBlue();
				cs.Gamma_Red = DesktopAttribute[nIndex].Get3DFullScreenGammaRed();
				cs.Gamma_Green = DesktopAttribute[nIndex].Get3DFullScreenGammaGreen();
				cs.Gamma_Blue = DesktopAttribute[nIndex].Get3DFullScreenGammaBlue();

				sDisplaysColour2.FullScreen3D.Control.Requested = cs;
				sDisplaysColour2.IAspect.Put(sDisplaysColour2);
			}
		}

		public void SetDefaultClk()
		{
            if (null != iRuntime && true == bCanOverDrive && null != sOverDrive3)
			{
                ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
                sOverDrive3.CoreClock.Control.Requested = sOverDrive3.CoreClock.Control.Default;
                sOverDrive3.IAspect.Put(sOverDrive3);

                ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
                sOverDrive3.MemoryClock.Control.Requested = sOverDrive3.MemoryClock.Control.Default;
                sOverDrive3.IAspect.Put(sOverDrive3);		
			}
		}

		public void ApplyValue()
		{
			if(null != iRuntime)
			{
				iRuntime.Apply(ApplyType.NoUser);
			}
		}

		public bool GetCanRunDOT()
		{
			if(true == bCanOverDrive)
				return true;
			else
				return false;
		}

		public void GetGPUTemperature(out int GPUTemperature)
		{
			if(null != iRuntime)
			{
				if(true == bCanOverDrive)
				{
                    ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
					GPUTemperature = sOverDrive3.Temperature.Control.Current;
				}
				else
					GPUTemperature = 0; // not supported

			}
			else
				GPUTemperature = 0;
		}

		
		public bool GetDefMinMaxClock(out float GPUClk, out float GPUMinClk, out float GPUMaxClk, out float MemClk, out float MEMMinClk, out float MEMMaxClk)
		{
			if(null != iRuntime)
			{
				if(true == bCanOverDrive)
				{
                    ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
					GPUClk = sOverDrive3.CoreClock.Control.Default;
					GPUMinClk = sOverDrive3.CoreClock.Control.MinLimit;
					GPUMaxClk = sOverDrive3.CoreClock.Control.MaxLimit;

                    ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
					MemClk = sOverDrive3.MemoryClock.Control.Default;
					MEMMinClk = sOverDrive3.MemoryClock.Control.MinLimit;
					MEMMaxClk = sOverDrive3.MemoryClock.Control.MaxLimit;

					return true;
				}
				else
				{
					GPUClk = 0;
					GPUMinClk = 0;
					GPUMaxClk = 0;

					MemClk = 0;
					MEMMinClk = 0;
					MEMMaxClk = 0;

					return false;
				}
			}
			else
			{
				GPUClk = 0;
				GPUMinClk = 0;
				GPUMaxClk = 0;

				MemClk = 0;
				MEMMinClk = 0;
				MEMMaxClk = 0;

				return false;
			}
		}

		public void GetClk(out float GPUClk, out float MemClk)
		{
			if(null != iRuntime)
			{
				if(true == bCanOverDrive)
				{
                    ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
					GPUClk = sOverDrive3.CoreClock.Control.Requested;

                    ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
					MemClk = sOverDrive3.MemoryClock.Control.Requested;
				}
				else
				{
					GPUClk = 0;
					MemClk = 0;
				}
			}
			else
			{
				GPUClk = 0;
				MemClk = 0;
			}
		}

		public void SetClk(float GPUClk, float MemClk)
		{
            if (null != iRuntime && true == bCanOverDrive && null != sOverDrive3)
			{
			    ((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
			    sOverDrive3.CoreClock.Control.Requested = (sOverDrive3.CoreClock.Control.MinLimit > ((int)GPUClk) * 100) ? sOverDrive3.CoreClock.Control.MinLimit : ((int)GPUClk) * 100;
			    sOverDrive3.IAspect.Put(sOverDrive3);

				((IAspect_OverDrive3)sOverDrive3.IAspect).Unlock(DateTime.Now);
				sOverDrive3.MemoryClock.Control.Requested = (sOverDrive3.MemoryClock.Control.MinLimit > ((int)MemClk) * 100) ? sOverDrive3.MemoryClock.Control.MinLimit : ((int)MemClk) * 100;
				sOverDrive3.IAspect.Put(sOverDrive3);
			}
		}
		#endregion
	}
}
