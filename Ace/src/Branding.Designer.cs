namespace Ace
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Branding : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox logoBrand;
        private System.Windows.Forms.PictureBox logBrand01;
        private System.Windows.Forms.PictureBox logoBrand02;
        private System.Windows.Forms.PictureBox logoBrand03;
        private System.Windows.Forms.PictureBox leftbottom;
        private System.Windows.Forms.PictureBox logoBrandorigin;
        private System.Windows.Forms.PictureBox logomark_modified;
        private System.Windows.Forms.PictureBox MSIlogomodified2;
        private System.Windows.Forms.PictureBox MSIlogomodified;
        private System.Windows.Forms.PictureBox PELRAVEL;
        private System.Windows.Forms.PictureBox PELRAVEL_1;
        private System.Windows.Forms.PictureBox PELRAVEL_modified;
        private System.Windows.Forms.PictureBox MSIATiLogo;
        private System.Windows.Forms.PictureBox msimultimedialogo;
        private System.Windows.Forms.PictureBox tbHelpBtnImage;
        private System.Windows.Forms.PictureBox tbHotkeysBtnImage;
        private System.Windows.Forms.PictureBox tbPreferenceBtnImage;
        private System.Windows.Forms.PictureBox tbProfilesBtnImage;
        private System.Windows.Forms.PictureBox tbViewBtnImage;
        private System.Windows.Forms.PictureBox wzBannerImage;
        private System.Windows.Forms.PictureBox wzBmpBtnImage2;
        private System.Windows.Forms.PictureBox wzBmpBtnImage;
        private System.Windows.Forms.PictureBox wzWelcomeImage;
        private System.Windows.Forms.PictureBox splash;
        private System.Windows.Forms.Label strBrandURL;
        private PictureBox brandingico;

        public Branding()
        {
            InitializeComponent();
        }
		
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Branding));
            this.logoBrand = new System.Windows.Forms.PictureBox();
            this.logBrand01 = new System.Windows.Forms.PictureBox();
            this.logoBrand02 = new System.Windows.Forms.PictureBox();
            this.logoBrand03 = new System.Windows.Forms.PictureBox();
            this.leftbottom = new System.Windows.Forms.PictureBox();
            this.logoBrandorigin = new System.Windows.Forms.PictureBox();
            this.logomark_modified = new System.Windows.Forms.PictureBox();
            this.MSIlogomodified2 = new System.Windows.Forms.PictureBox();
            this.MSIlogomodified = new System.Windows.Forms.PictureBox();
            this.PELRAVEL = new System.Windows.Forms.PictureBox();
            this.PELRAVEL_1 = new System.Windows.Forms.PictureBox();
            this.PELRAVEL_modified = new System.Windows.Forms.PictureBox();
            this.MSIATiLogo = new System.Windows.Forms.PictureBox();
            this.msimultimedialogo = new System.Windows.Forms.PictureBox();
            this.tbHelpBtnImage = new System.Windows.Forms.PictureBox();
            this.tbHotkeysBtnImage = new System.Windows.Forms.PictureBox();
            this.tbPreferenceBtnImage = new System.Windows.Forms.PictureBox();
            this.tbProfilesBtnImage = new System.Windows.Forms.PictureBox();
            this.tbViewBtnImage = new System.Windows.Forms.PictureBox();
            this.wzBannerImage = new System.Windows.Forms.PictureBox();
            this.wzBmpBtnImage2 = new System.Windows.Forms.PictureBox();
            this.wzBmpBtnImage = new System.Windows.Forms.PictureBox();
            this.wzWelcomeImage = new System.Windows.Forms.PictureBox();
            this.splash = new System.Windows.Forms.PictureBox();
            this.strBrandURL = new System.Windows.Forms.Label();
            this.brandingico = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logBrand01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrand02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrand03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftbottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrandorigin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logomark_modified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MSIlogomodified2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MSIlogomodified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PELRAVEL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PELRAVEL_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PELRAVEL_modified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MSIATiLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.msimultimedialogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHelpBtnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHotkeysBtnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPreferenceBtnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProfilesBtnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbViewBtnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzBannerImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzBmpBtnImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzBmpBtnImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzWelcomeImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splash)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brandingico)).BeginInit();
            this.SuspendLayout();
            // 
            // logoBrand
            // 
            this.logoBrand.Image = ((System.Drawing.Image)(resources.GetObject("logoBrand.Image")));
            this.logoBrand.Location = new System.Drawing.Point(12, 12);
            this.logoBrand.Name = "logoBrand";
            this.logoBrand.Size = new System.Drawing.Size(129, 106);
            this.logoBrand.TabIndex = 0;
            this.logoBrand.TabStop = false;
            this.logoBrand.Tag = "name=pbLogoInStartTab|pbLogoGfx|pbLogoHV|pbLogoPtf|catalystBox";
            // 
            // logBrand01
            // 
            this.logBrand01.Image = ((System.Drawing.Image)(resources.GetObject("logBrand01.Image")));
            this.logBrand01.Location = new System.Drawing.Point(158, 12);
            this.logBrand01.Name = "logBrand01";
            this.logBrand01.Size = new System.Drawing.Size(115, 115);
            this.logBrand01.TabIndex = 1;
            this.logBrand01.TabStop = false;
            // 
            // logoBrand02
            // 
            this.logoBrand02.Image = ((System.Drawing.Image)(resources.GetObject("logoBrand02.Image")));
            this.logoBrand02.Location = new System.Drawing.Point(294, 12);
            this.logoBrand02.Name = "logoBrand02";
            this.logoBrand02.Size = new System.Drawing.Size(115, 108);
            this.logoBrand02.TabIndex = 2;
            this.logoBrand02.TabStop = false;
            // 
            // logoBrand03
            // 
            this.logoBrand03.Image = ((System.Drawing.Image)(resources.GetObject("logoBrand03.Image")));
            this.logoBrand03.Location = new System.Drawing.Point(425, 12);
            this.logoBrand03.Name = "logoBrand03";
            this.logoBrand03.Size = new System.Drawing.Size(129, 106);
            this.logoBrand03.TabIndex = 3;
            this.logoBrand03.TabStop = false;
            // 
            // leftbottom
            // 
            this.leftbottom.Image = ((System.Drawing.Image)(resources.GetObject("leftbottom.Image")));
            this.leftbottom.Location = new System.Drawing.Point(12, 137);
            this.leftbottom.Name = "leftbottom";
            this.leftbottom.Size = new System.Drawing.Size(131, 110);
            this.leftbottom.TabIndex = 4;
            this.leftbottom.TabStop = false;
            // 
            // logoBrandorigin
            // 
            this.logoBrandorigin.Image = ((System.Drawing.Image)(resources.GetObject("logoBrandorigin.Image")));
            this.logoBrandorigin.Location = new System.Drawing.Point(158, 137);
            this.logoBrandorigin.Name = "logoBrandorigin";
            this.logoBrandorigin.Size = new System.Drawing.Size(129, 106);
            this.logoBrandorigin.TabIndex = 5;
            this.logoBrandorigin.TabStop = false;
            // 
            // logomark_modified
            // 
            this.logomark_modified.Image = ((System.Drawing.Image)(resources.GetObject("logomark_modified.Image")));
            this.logomark_modified.Location = new System.Drawing.Point(294, 137);
            this.logomark_modified.Name = "logomark_modified";
            this.logomark_modified.Size = new System.Drawing.Size(115, 108);
            this.logomark_modified.TabIndex = 6;
            this.logomark_modified.TabStop = false;
            // 
            // MSIlogomodified2
            // 
            this.MSIlogomodified2.Image = ((System.Drawing.Image)(resources.GetObject("MSIlogomodified2.Image")));
            this.MSIlogomodified2.Location = new System.Drawing.Point(425, 137);
            this.MSIlogomodified2.Name = "MSIlogomodified2";
            this.MSIlogomodified2.Size = new System.Drawing.Size(129, 106);
            this.MSIlogomodified2.TabIndex = 7;
            this.MSIlogomodified2.TabStop = false;
            // 
            // MSIlogomodified
            // 
            this.MSIlogomodified.Image = ((System.Drawing.Image)(resources.GetObject("MSIlogomodified.Image")));
            this.MSIlogomodified.Location = new System.Drawing.Point(12, 263);
            this.MSIlogomodified.Name = "MSIlogomodified";
            this.MSIlogomodified.Size = new System.Drawing.Size(129, 155);
            this.MSIlogomodified.TabIndex = 8;
            this.MSIlogomodified.TabStop = false;
            // 
            // PELRAVEL
            // 
            this.PELRAVEL.Image = ((System.Drawing.Image)(resources.GetObject("PELRAVEL.Image")));
            this.PELRAVEL.Location = new System.Drawing.Point(158, 263);
            this.PELRAVEL.Name = "PELRAVEL";
            this.PELRAVEL.Size = new System.Drawing.Size(129, 106);
            this.PELRAVEL.TabIndex = 9;
            this.PELRAVEL.TabStop = false;
            // 
            // PELRAVEL_1
            // 
            this.PELRAVEL_1.Image = ((System.Drawing.Image)(resources.GetObject("PELRAVEL_1.Image")));
            this.PELRAVEL_1.Location = new System.Drawing.Point(303, 263);
            this.PELRAVEL_1.Name = "PELRAVEL_1";
            this.PELRAVEL_1.Size = new System.Drawing.Size(107, 106);
            this.PELRAVEL_1.TabIndex = 10;
            this.PELRAVEL_1.TabStop = false;
            // 
            // PELRAVEL_modified
            // 
            this.PELRAVEL_modified.Image = ((System.Drawing.Image)(resources.GetObject("PELRAVEL_modified.Image")));
            this.PELRAVEL_modified.Location = new System.Drawing.Point(425, 263);
            this.PELRAVEL_modified.Name = "PELRAVEL_modified";
            this.PELRAVEL_modified.Size = new System.Drawing.Size(129, 106);
            this.PELRAVEL_modified.TabIndex = 11;
            this.PELRAVEL_modified.TabStop = false;
            // 
            // MSIATiLogo
            // 
            this.MSIATiLogo.Image = ((System.Drawing.Image)(resources.GetObject("MSIATiLogo.Image")));
            this.MSIATiLogo.Location = new System.Drawing.Point(12, 424);
            this.MSIATiLogo.Name = "MSIATiLogo";
            this.MSIATiLogo.Size = new System.Drawing.Size(590, 312);
            this.MSIATiLogo.TabIndex = 12;
            this.MSIATiLogo.TabStop = false;
            // 
            // msimultimedialogo
            // 
            this.msimultimedialogo.Image = ((System.Drawing.Image)(resources.GetObject("msimultimedialogo.Image")));
            this.msimultimedialogo.Location = new System.Drawing.Point(569, 14);
            this.msimultimedialogo.Name = "msimultimedialogo";
            this.msimultimedialogo.Size = new System.Drawing.Size(89, 110);
            this.msimultimedialogo.TabIndex = 13;
            this.msimultimedialogo.TabStop = false;
            // 
            // tbHelpBtnImage
            // 
            this.tbHelpBtnImage.Image = ((System.Drawing.Image)(resources.GetObject("tbHelpBtnImage.Image")));
            this.tbHelpBtnImage.Location = new System.Drawing.Point(673, 17);
            this.tbHelpBtnImage.Name = "tbHelpBtnImage";
            this.tbHelpBtnImage.Size = new System.Drawing.Size(24, 24);
            this.tbHelpBtnImage.TabIndex = 14;
            this.tbHelpBtnImage.TabStop = false;
            // 
            // tbHotkeysBtnImage
            // 
            this.tbHotkeysBtnImage.Image = ((System.Drawing.Image)(resources.GetObject("tbHotkeysBtnImage.Image")));
            this.tbHotkeysBtnImage.Location = new System.Drawing.Point(703, 17);
            this.tbHotkeysBtnImage.Name = "tbHotkeysBtnImage";
            this.tbHotkeysBtnImage.Size = new System.Drawing.Size(24, 24);
            this.tbHotkeysBtnImage.TabIndex = 15;
            this.tbHotkeysBtnImage.TabStop = false;
            // 
            // tbPreferenceBtnImage
            // 
            this.tbPreferenceBtnImage.Image = ((System.Drawing.Image)(resources.GetObject("tbPreferenceBtnImage.Image")));
            this.tbPreferenceBtnImage.Location = new System.Drawing.Point(733, 17);
            this.tbPreferenceBtnImage.Name = "tbPreferenceBtnImage";
            this.tbPreferenceBtnImage.Size = new System.Drawing.Size(24, 24);
            this.tbPreferenceBtnImage.TabIndex = 16;
            this.tbPreferenceBtnImage.TabStop = false;
            // 
            // tbProfilesBtnImage
            // 
            this.tbProfilesBtnImage.Image = ((System.Drawing.Image)(resources.GetObject("tbProfilesBtnImage.Image")));
            this.tbProfilesBtnImage.Location = new System.Drawing.Point(763, 17);
            this.tbProfilesBtnImage.Name = "tbProfilesBtnImage";
            this.tbProfilesBtnImage.Size = new System.Drawing.Size(24, 24);
            this.tbProfilesBtnImage.TabIndex = 17;
            this.tbProfilesBtnImage.TabStop = false;
            // 
            // tbViewBtnImage
            // 
            this.tbViewBtnImage.Image = ((System.Drawing.Image)(resources.GetObject("tbViewBtnImage.Image")));
            this.tbViewBtnImage.Location = new System.Drawing.Point(793, 17);
            this.tbViewBtnImage.Name = "tbViewBtnImage";
            this.tbViewBtnImage.Size = new System.Drawing.Size(24, 24);
            this.tbViewBtnImage.TabIndex = 18;
            this.tbViewBtnImage.TabStop = false;
            // 
            // wzBannerImage
            // 
            this.wzBannerImage.Image = ((System.Drawing.Image)(resources.GetObject("wzBannerImage.Image")));
            this.wzBannerImage.Location = new System.Drawing.Point(673, 47);
            this.wzBannerImage.Name = "wzBannerImage";
            this.wzBannerImage.Size = new System.Drawing.Size(48, 48);
            this.wzBannerImage.TabIndex = 19;
            this.wzBannerImage.TabStop = false;
            // 
            // wzBmpBtnImage2
            // 
            this.wzBmpBtnImage2.Image = ((System.Drawing.Image)(resources.GetObject("wzBmpBtnImage2.Image")));
            this.wzBmpBtnImage2.Location = new System.Drawing.Point(572, 216);
            this.wzBmpBtnImage2.Name = "wzBmpBtnImage2";
            this.wzBmpBtnImage2.Size = new System.Drawing.Size(245, 49);
            this.wzBmpBtnImage2.TabIndex = 20;
            this.wzBmpBtnImage2.TabStop = false;
            // 
            // wzBmpBtnImage
            // 
            this.wzBmpBtnImage.Image = ((System.Drawing.Image)(resources.GetObject("wzBmpBtnImage.Image")));
            this.wzBmpBtnImage.Location = new System.Drawing.Point(572, 148);
            this.wzBmpBtnImage.Name = "wzBmpBtnImage";
            this.wzBmpBtnImage.Size = new System.Drawing.Size(245, 49);
            this.wzBmpBtnImage.TabIndex = 21;
            this.wzBmpBtnImage.TabStop = false;
            // 
            // wzWelcomeImage
            // 
            this.wzWelcomeImage.Image = ((System.Drawing.Image)(resources.GetObject("wzWelcomeImage.Image")));
            this.wzWelcomeImage.Location = new System.Drawing.Point(848, 17);
            this.wzWelcomeImage.Name = "wzWelcomeImage";
            this.wzWelcomeImage.Size = new System.Drawing.Size(168, 376);
            this.wzWelcomeImage.TabIndex = 22;
            this.wzWelcomeImage.TabStop = false;
            // 
            // splash
            // 
            this.splash.Image = ((System.Drawing.Image)(resources.GetObject("splash.Image")));
            this.splash.Location = new System.Drawing.Point(619, 424);
            this.splash.Name = "splash";
            this.splash.Size = new System.Drawing.Size(590, 312);
            this.splash.TabIndex = 23;
            this.splash.TabStop = false;
            this.splash.Tag = "name=pbSplashScreen";
            // 
            // strBrandURL
            // 
            this.strBrandURL.AutoSize = true;
            this.strBrandURL.Location = new System.Drawing.Point(579, 283);
            this.strBrandURL.Name = "strBrandURL";
            this.strBrandURL.Size = new System.Drawing.Size(117, 13);
            this.strBrandURL.TabIndex = 24;
            this.strBrandURL.Text = "http://www.vendor.example";
            // 
            // brandingico
            // 
            this.brandingico.Image = ((System.Drawing.Image)(resources.GetObject("brandingico.Image")));
            this.brandingico.Location = new System.Drawing.Point(733, 47);
            this.brandingico.Name = "brandingico";
            this.brandingico.Size = new System.Drawing.Size(32, 32);
            this.brandingico.TabIndex = 25;
            this.brandingico.TabStop = false;
            // 
            // Branding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 746);
            this.Controls.Add(this.brandingico);
            this.Controls.Add(this.strBrandURL);
            this.Controls.Add(this.splash);
            this.Controls.Add(this.wzWelcomeImage);
            this.Controls.Add(this.wzBmpBtnImage);
            this.Controls.Add(this.wzBmpBtnImage2);
            this.Controls.Add(this.wzBannerImage);
            this.Controls.Add(this.tbViewBtnImage);
            this.Controls.Add(this.tbProfilesBtnImage);
            this.Controls.Add(this.tbPreferenceBtnImage);
            this.Controls.Add(this.tbHotkeysBtnImage);
            this.Controls.Add(this.tbHelpBtnImage);
            this.Controls.Add(this.msimultimedialogo);
            this.Controls.Add(this.MSIATiLogo);
            this.Controls.Add(this.PELRAVEL_modified);
            this.Controls.Add(this.PELRAVEL_1);
            this.Controls.Add(this.PELRAVEL);
            this.Controls.Add(this.MSIlogomodified);
            this.Controls.Add(this.MSIlogomodified2);
            this.Controls.Add(this.logomark_modified);
            this.Controls.Add(this.logoBrandorigin);
            this.Controls.Add(this.leftbottom);
            this.Controls.Add(this.logoBrand03);
            this.Controls.Add(this.logoBrand02);
            this.Controls.Add(this.logBrand01);
            this.Controls.Add(this.logoBrand);
            this.Name = "Branding";
            this.Text = "Branding";
            ((System.ComponentModel.ISupportInitialize)(this.logoBrand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logBrand01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrand02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrand03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftbottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoBrandorigin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logomark_modified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MSIlogomodified2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MSIlogomodified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PELRAVEL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PELRAVEL_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PELRAVEL_modified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MSIATiLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.msimultimedialogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHelpBtnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHotkeysBtnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPreferenceBtnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbProfilesBtnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbViewBtnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzBannerImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzBmpBtnImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzBmpBtnImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wzWelcomeImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splash)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brandingico)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
