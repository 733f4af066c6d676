/*
 * Holds one named colour profile as plain data: red, green and blue brightness, contrast and gamma
 * for a normal mode and for a 3D full-screen mode, each kept twice, as a baseline set and a
 * Current set. The field-setting constructor fills only the name and the eighteen baseline values,
 * so every Current value starts at 0 until its setter runs. The NotDefault property compares all
 * eighteen Current values with their baselines and caches the outcome in bNotDefault, which
 * GetNotDefault returns. No setter refreshes that cache, so read NotDefault after the last change.
 */
using System;
using System.Windows.Forms;

namespace ACEAssembly
{
    public class DisplayColorProfile
    {
        // *------- Variables -------*
        private Int32 nSelectedItem;
        /// <summary>
        /// Cached result of the last NotDefault read, or whatever SetNotDefault last stored; it is
        /// not kept in step when individual values change.
        /// </summary>
        private Boolean bNotDefault;
        /// <summary>
        /// Profile name; only stored and returned, never checked, so null or empty is kept as
        /// given.
        /// </summary>
        private String strName;
        /// <summary>
        /// Baseline normal-mode values; the constructor sets these, and NotDefault treats them as
        /// the reference each Current value is compared against.
        /// </summary>
        private Single fBrightnessRed;
        private Single fBrightnessGreen;
        private Single fBrightnessBlue;
        private Single fContrastRed;
        private Single fContrastGreen;
        private Single fContrastBlue;
        private Single fGammaRed;
        private Single fGammaGreen;
        private Single fGammaBlue;

        /// <summary>
        /// Current normal-mode values, paired one to one with the baselines above; neither
        /// constructor sets them, so they start at 0.
        /// </summary>
        private Single fBrightnessRedCurrent;
        private Single fBrightnessGreenCurrent;
        private Single fBrightnessBlueCurrent;
        private Single fContrastRedCurrent;
        private Single fContrastGreenCurrent;
        private Single fContrastBlueCurrent;
        private Single fGammaRedCurrent;
        private Single fGammaGreenCurrent;
        private Single fGammaBlueCurrent;

        /// <summary>
        /// Baseline values for 3D full-screen mode, kept apart from the normal-mode set but
        /// compared the same way by NotDefault.
        /// </summary>
        private Single f3DFullScreenBrightnessRed;
        private Single f3DFullScreenBrightnessGreen;
        private Single f3DFullScreenBrightnessBlue;
        private Single f3DFullScreenContrastRed;
        private Single f3DFullScreenContrastGreen;
        private Single f3DFullScreenContrastBlue;
        private Single f3DFullScreenGammaRed;
        private Single f3DFullScreenGammaGreen;
        private Single f3DFullScreenGammaBlue;

        /// <summary>
        /// Current 3D full-screen values, also left at 0 by both constructors until their setters
        /// run.
        /// </summary>
        private Single f3DFullScreenBrightnessRedCurrent;
        private Single f3DFullScreenBrightnessGreenCurrent;
        private Single f3DFullScreenBrightnessBlueCurrent;
        private Single f3DFullScreenContrastRedCurrent;
        private Single f3DFullScreenContrastGreenCurrent;
        private Single f3DFullScreenContrastBlueCurrent;
        private Single f3DFullScreenGammaRedCurrent;
        private Single f3DFullScreenGammaGreenCurrent;
        private Single f3DFullScreenGammaBlueCurrent;

        // *----- Constructors -----* 

        // constructor
        public DisplayColorProfile()
        { }

        // constructor
        public DisplayColorProfile(
            System.String strName,
            Single fBrightnessRed,
            Single fBrightnessGreen,
            Single fBrightnessBlue,
            Single fContrastRed,
            Single fContrastGreen,
            Single fContrastBlue,
            Single fGammaRed,
            Single fGammaGreen,
            Single fGammaBlue,
            Single f3DFullScreenBrightnessRed,
            Single f3DFullScreenBrightnessGreen,
            Single f3DFullScreenBrightnessBlue,
            Single f3DFullScreenContrastRed,
            Single f3DFullScreenContrastGreen,
            Single f3DFullScreenContrastBlue,
            Single f3DFullScreenGammaRed,
            Single f3DFullScreenGammaGreen,
            Single f3DFullScreenGammaBlue
            )
        {
            // Copies each argument into its baseline field in parameter order; the Current fields
            // are untouched, so a profile built with a red gamma baseline of 1.0 reports
            // NotDefault as true until SetGammaRedCurrent(1.0f) and the other Current setters are
            // called with matching values.
            this.strName = strName;
            this.fBrightnessRed = fBrightnessRed;
            this.fBrightnessGreen = fBrightnessGreen;
            this.fBrightnessBlue = fBrightnessBlue;
            this.fContrastRed = fContrastRed;
            this.fContrastGreen = fContrastGreen;
            this.fContrastBlue = fContrastBlue;
            this.fGammaRed = fGammaRed;
            this.fGammaGreen = fGammaGreen;
            this.fGammaBlue = fGammaBlue;
            this.f3DFullScreenBrightnessRed = f3DFullScreenBrightnessRed;
            this.f3DFullScreenBrightnessGreen = f3DFullScreenBrightnessGreen;
            this.f3DFullScreenBrightnessBlue = f3DFullScreenBrightnessBlue;
            this.f3DFullScreenContrastRed = f3DFullScreenContrastRed;
            this.f3DFullScreenContrastGreen = f3DFullScreenContrastGreen;
            this.f3DFullScreenContrastBlue = f3DFullScreenContrastBlue;
            this.f3DFullScreenGammaRed = f3DFullScreenGammaRed;
            this.f3DFullScreenGammaGreen = f3DFullScreenGammaGreen;
            this.f3DFullScreenGammaBlue = f3DFullScreenGammaBlue;
        }

        // destructor
        ~DisplayColorProfile()
        { }

        /// <summary>
        /// Has no setter; this property and GetNotDefault share the bNotDefault field, so they
        /// agree only right after this getter runs.
        /// </summary>
        public Boolean NotDefault
        {
            get
            {
                // Recomputes the flag on every read: true when any of the eighteen Current values
                // differs from its baseline, false only when all match. Equality is exact Single
                // comparison, so 1.0 against 1.0000001 counts as a change, and a NaN in either
                // field makes the flag true because NaN never equals itself.
                bNotDefault = !(((this.fBrightnessRedCurrent == this.fBrightnessRed) &&
                                (this.fBrightnessGreenCurrent == this.fBrightnessGreen) &&
                                (this.fBrightnessBlueCurrent == this.fBrightnessBlue) &&
                                (this.fContrastRedCurrent == this.fContrastRed) &&
                                (this.fContrastGreenCurrent == this.fContrastGreen) &&
                                (this.fContrastBlueCurrent == this.fContrastBlue) &&
                                (this.fGammaRedCurrent == this.fGammaRed) &&
                                (this.fGammaGreenCurrent == this.fGammaGreen) &&
                                (this.fGammaBlueCurrent == this.fGammaBlue) &&
                                (this.f3DFullScreenBrightnessRedCurrent == this.f3DFullScreenBrightnessRed) &&
                                (this.f3DFullScreenBrightnessGreenCurrent == this.f3DFullScreenBrightnessGreen) &&
                                (this.f3DFullScreenBrightnessBlueCurrent == this.f3DFullScreenBrightnessBlue) &&
                                (this.f3DFullScreenContrastRedCurrent == this.f3DFullScreenContrastRed) &&
                                (this.f3DFullScreenContrastGreenCurrent == this.f3DFullScreenContrastGreen) &&
                                (this.f3DFullScreenContrastBlueCurrent == this.f3DFullScreenContrastBlue) &&
                                (this.f3DFullScreenGammaRedCurrent == this.f3DFullScreenGammaRed) &&
                                (this.f3DFullScreenGammaGreenCurrent == this.f3DFullScreenGammaGreen) &&
                                (this.f3DFullScreenGammaBlueCurrent == this.f3DFullScreenGammaBlue)));
                // Returns the field just written, so this read also refreshes what GetNotDefault
                // returns later.
                return this.bNotDefault;
            }
        }

        //*-------- Accessors --------*
        public Int32 GetNSelectedItem()
        {
            // Stored with no effect on any other member; no range is checked, so negative values
            // are kept.
            return this.nSelectedItem;
        }
        public void SetNSelectedItem(Int32 nSelectedItem)
        {
            this.nSelectedItem = nSelectedItem;
        }
        /// <summary>
        /// Returns the cached flag without recomputing; it reflects the values only as of the last
        /// NotDefault read, and is false on a new object until then.
        /// </summary>
        public Boolean GetNotDefault()
        {
            return this.bNotDefault;
        }
        /// <summary>
        /// Overwrites the cache directly; the next read of NotDefault replaces this value with a
        /// fresh comparison.
        /// </summary>
        public void SetNotDefault(Boolean bNotDefault)
        {
            this.bNotDefault = bNotDefault;
        }

        public String GetName()
        {
            return this.strName;
        }
        public void SetName(String strName)
        {
            this.strName = strName;
        }

        /// <summary>
        /// Baseline getters and setters read and write single fields with no range check; changing
        /// a baseline can flip NotDefault without touching any Current value.
        /// </summary>
        public Single GetBrightnessRed()
        {
            return this.fBrightnessRed;
        }
        public Single GetBrightnessGreen()
        {
            return this.fBrightnessGreen;
        }
        public Single GetBrightnessBlue()
        {
            return this.fBrightnessBlue;
        }
        /// <summary>
        /// A baseline set here is picked up by the next NotDefault read; GetNotDefault stays stale
        /// until then.
        /// </summary>
        public void SetBrightnessRed(Single fBrightnessRed)
        {
            this.fBrightnessRed = fBrightnessRed;
        }
        public void SetBrightnessGreen(Single fBrightnessGreen)
        {
            this.fBrightnessGreen = fBrightnessGreen;
        }
        public void SetBrightnessBlue(Single fBrightnessBlue)
        {
            this.fBrightnessBlue = fBrightnessBlue;
        }

        /// <summary>
        /// Contrast baselines follow the same pattern; values pass through unchanged, with no
        /// clamping.
        /// </summary>
        public Single GetContrastRed()
        {
            return this.fContrastRed;
        }
        public Single GetContrastGreen()
        {
            return this.fContrastGreen;
        }
        public Single GetContrastBlue()
        {
            return this.fContrastBlue;
        }
        public void SetContrastRed(Single fContrastRed)
        {
            this.fContrastRed = fContrastRed;
        }
        public void SetContrastGreen(Single fContrastGreen)
        {
            this.fContrastGreen = fContrastGreen;
        }
        public void SetContrastBlue(Single fContrastBlue)
        {
            this.fContrastBlue = fContrastBlue;
        }

        /// <summary>
        /// Gamma baselines are stored as given; nothing here keeps them positive, and NotDefault
        /// compares them exactly like brightness and contrast.
        /// </summary>
        public Single GetGammaRed()
        {
            return this.fGammaRed;
        }
        public Single GetGammaGreen()
        {
            return this.fGammaGreen;
        }
        public Single GetGammaBlue()
        {
            return this.fGammaBlue;
        }
        public void SetGammaRed(Single fGammaRed)
        {
            this.fGammaRed = fGammaRed;
        }
        public void SetGammaGreen(Single fGammaGreen)
        {
            this.fGammaGreen = fGammaGreen;
        }
        public void SetGammaBlue(Single fGammaBlue)
        {
            this.fGammaBlue = fGammaBlue;
        }

        /// <summary>
        /// These Current values are what NotDefault checks against the baselines, so calling
        /// SetBrightnessRedCurrent(GetBrightnessRed()) makes that one channel count as unchanged.
        /// </summary>
        public Single GetBrightnessRedCurrent()
        {
            return this.fBrightnessRedCurrent;
        }
        public Single GetBrightnessGreenCurrent()
        {
            return this.fBrightnessGreenCurrent;
        }
        public Single GetBrightnessBlueCurrent()
        {
            return this.fBrightnessBlueCurrent;
        }
        public void SetBrightnessRedCurrent(Single fBrightnessRedCurrent)
        {
            this.fBrightnessRedCurrent = fBrightnessRedCurrent;
        }
        public void SetBrightnessGreenCurrent(Single fBrightnessGreenCurrent)
        {
            this.fBrightnessGreenCurrent = fBrightnessGreenCurrent;
        }
        public void SetBrightnessBlueCurrent(Single fBrightnessBlueCurrent)
        {
            this.fBrightnessBlueCurrent = fBrightnessBlueCurrent;
        }

        /// <summary>
        /// Current contrast values; SetContrastRedCurrent(x) followed by NotDefault yields false
        /// only if x equals the red contrast baseline and all seventeen other pairs also match.
        /// </summary>
        public Single GetContrastRedCurrent()
        {
            return this.fContrastRedCurrent;
        }
        public Single GetContrastGreenCurrent()
        {
            return this.fContrastGreenCurrent;
        }
        public Single GetContrastBlueCurrent()
        {
            return this.fContrastBlueCurrent;
        }
        public void SetContrastRedCurrent(Single fContrastRedCurrent)
        {
            this.fContrastRedCurrent = fContrastRedCurrent;
        }
        public void SetContrastGreenCurrent(Single fContrastGreenCurrent)
        {
            this.fContrastGreenCurrent = fContrastGreenCurrent;
        }
        public void SetContrastBlueCurrent(Single fContrastBlueCurrent)
        {
            this.fContrastBlueCurrent = fContrastBlueCurrent;
        }

        /// <summary>
        /// Current gamma values, read back unchanged by their getters; no rounding happens between
        /// set and get.
        /// </summary>
        public Single GetGammaRedCurrent()
        {
            return this.fGammaRedCurrent;
        }
        public Single GetGammaGreenCurrent()
        {
            return this.fGammaGreenCurrent;
        }
        public Single GetGammaBlueCurrent()
        {
            return this.fGammaBlueCurrent;
        }
        public void SetGammaRedCurrent(Single fGammaRedCurrent)
        {
            this.fGammaRedCurrent = fGammaRedCurrent;
        }
        public void SetGammaGreenCurrent(Single fGammaGreenCurrent)
        {
            this.fGammaGreenCurrent = fGammaGreenCurrent;
        }
        public void SetGammaBlueCurrent(Single fGammaBlueCurrent)
        {
            this.fGammaBlueCurrent = fGammaBlueCurrent;
        }


        /// <summary>
        /// 3D full-screen baselines, independent of the normal-mode set; a difference in either set
        /// alone is enough to make NotDefault true.
        /// </summary>
        public Single Get3DFullScreenBrightnessRed()
        {
            return this.f3DFullScreenBrightnessRed;
        }
        public Single Get3DFullScreenBrightnessGreen()
        {
            return this.f3DFullScreenBrightnessGreen;
        }
        public Single Get3DFullScreenBrightnessBlue()
        {
            return this.f3DFullScreenBrightnessBlue;
        }
        public void Set3DFullScreenBrightnessRed(Single f3DFullScreenBrightnessRed)
        {
            this.f3DFullScreenBrightnessRed = f3DFullScreenBrightnessRed;
        }
        public void Set3DFullScreenBrightnessGreen(Single f3DFullScreenBrightnessGreen)
        {
            this.f3DFullScreenBrightnessGreen = f3DFullScreenBrightnessGreen;
        }
        public void Set3DFullScreenBrightnessBlue(Single f3DFullScreenBrightnessBlue)
        {
            this.f3DFullScreenBrightnessBlue = f3DFullScreenBrightnessBlue;
        }

        /// <summary>
        /// 3D full-screen contrast baselines, plain stored values like the normal-mode ones.
        /// </summary>
        public Single Get3DFullScreenContrastRed()
        {
            return this.f3DFullScreenContrastRed;
        }
        public Single Get3DFullScreenContrastGreen()
        {
            return this.f3DFullScreenContrastGreen;
        }
        public Single Get3DFullScreenContrastBlue()
        {
            return this.f3DFullScreenContrastBlue;
        }
        public void Set3DFullScreenContrastRed(Single f3DFullScreenContrastRed)
        {
            this.f3DFullScreenContrastRed = f3DFullScreenContrastRed;
        }
        public void Set3DFullScreenContrastGreen(Single f3DFullScreenContrastGreen)
        {
            this.f3DFullScreenContrastGreen = f3DFullScreenContrastGreen;
        }
        public void Set3DFullScreenContrastBlue(Single f3DFullScreenContrastBlue)
        {
            this.f3DFullScreenContrastBlue = f3DFullScreenContrastBlue;
        }

        /// <summary>
        /// 3D full-screen gamma baselines; the constructor's last three parameters land here.
        /// </summary>
        public Single Get3DFullScreenGammaRed()
        {
            return this.f3DFullScreenGammaRed;
        }
        public Single Get3DFullScreenGammaGreen()
        {
            return this.f3DFullScreenGammaGreen;
        }
        public Single Get3DFullScreenGammaBlue()
        {
            return this.f3DFullScreenGammaBlue;
        }
        public void Set3DFullScreenGammaRed(Single f3DFullScreenGammaRed)
        {
            this.f3DFullScreenGammaRed = f3DFullScreenGammaRed;
        }
        public void Set3DFullScreenGammaGreen(Single f3DFullScreenGammaGreen)
        {
            this.f3DFullScreenGammaGreen = f3DFullScreenGammaGreen;
        }
        public void Set3DFullScreenGammaBlue(Single f3DFullScreenGammaBlue)
        {
            this.f3DFullScreenGammaBlue = f3DFullScreenGammaBlue;
        }

        /// <summary>
        /// 3D full-screen Current values; like the normal-mode Current fields they stay at 0 after
        /// construction until set here.
        /// </summary>
        public Single Get3DFullScreenBrightnessRedCurrent()
        {
            return this.f3DFullScreenBrightnessRedCurrent;
        }
        public Single Get3DFullScreenBrightnessGreenCurrent()
        {
            return this.f3DFullScreenBrightnessGreenCurrent;
        }
        public Single Get3DFullScreenBrightnessBlueCurrent()
        {
            return this.f3DFullScreenBrightnessBlueCurrent;
        }
        public void Set3DFullScreenBrightnessRedCurrent(Single f3DFullScreenBrightnessRedCurrent)
        {
            this.f3DFullScreenBrightnessRedCurrent = f3DFullScreenBrightnessRedCurrent;
        }
        public void Set3DFullScreenBrightnessGreenCurrent(Single f3DFullScreenBrightnessGreenCurrent)
        {
            this.f3DFullScreenBrightnessGreenCurrent = f3DFullScreenBrightnessGreenCurrent;
        }
        public void Set3DFullScreenBrightnessBlueCurrent(Single f3DFullScreenBrightnessBlueCurrent)
        {
            this.f3DFullScreenBrightnessBlueCurrent = f3DFullScreenBrightnessBlueCurrent;
        }

        /// <summary>
        /// Each 3D full-screen Current contrast value is compared only with the baseline of the
        /// same colour and mode, never across modes.
        /// </summary>
        public Single Get3DFullScreenContrastRedCurrent()
        {
            return this.f3DFullScreenContrastRedCurrent;
        }
        public Single Get3DFullScreenContrastGreenCurrent()
        {
            return this.f3DFullScreenContrastGreenCurrent;
        }
        public Single Get3DFullScreenContrastBlueCurrent()
        {
            return this.f3DFullScreenContrastBlueCurrent;
        }
        public void Set3DFullScreenContrastRedCurrent(Single f3DFullScreenContrastRedCurrent)
        {
            this.f3DFullScreenContrastRedCurrent = f3DFullScreenContrastRedCurrent;
        }
        public void Set3DFullScreenContrastGreenCurrent(Single f3DFullScreenContrastGreenCurrent)
        {
            this.f3DFullScreenContrastGreenCurrent = f3DFullScreenContrastGreenCurrent;
        }
        public void Set3DFullScreenContrastBlueCurrent(Single f3DFullScreenContrastBlueCurrent)
        {
            this.f3DFullScreenContrastBlueCurrent = f3DFullScreenContrastBlueCurrent;
        }

        /// <summary>
        /// For example Set3DFullScreenGammaRedCurrent(2.2f) with a baseline of 2.2f matches, but
        /// any other value makes NotDefault true.
        /// </summary>
        public Single Get3DFullScreenGammaRedCurrent()
        {
            return this.f3DFullScreenGammaRedCurrent;
        }
        public Single Get3DFullScreenGammaGreenCurrent()
        {
            return this.f3DFullScreenGammaGreenCurrent;
        }
        public Single Get3DFullScreenGammaBlueCurrent()
        {
            return this.f3DFullScreenGammaBlueCurrent;
        }
        public void Set3DFullScreenGammaRedCurrent(Single f3DFullScreenGammaRedCurrent)
        {
            this.f3DFullScreenGammaRedCurrent = f3DFullScreenGammaRedCurrent;
        }
        public void Set3DFullScreenGammaGreenCurrent(Single f3DFullScreenGammaGreenCurrent)
        {
            this.f3DFullScreenGammaGreenCurrent = f3DFullScreenGammaGreenCurrent;
        }
        /// <summary>
        /// Last of the eighteen Current setters; none of them refreshes bNotDefault, so read
        /// NotDefault after a batch of changes rather than relying on GetNotDefault.
        /// </summary>
        public void Set3DFullScreenGammaBlueCurrent(Single f3DFullScreenGammaBlueCurrent)
        {
            this.f3DFullScreenGammaBlueCurrent = f3DFullScreenGammaBlueCurrent;
        }
    }
}
