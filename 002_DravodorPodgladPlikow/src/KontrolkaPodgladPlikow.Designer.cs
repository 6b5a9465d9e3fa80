namespace Dravodor.PodgladPlikow
{
    partial class KontrolkaPodgladPlikow
    {
        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // KontrolkaPodgladPlikow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "KontrolkaPodgladPlikow";
            this.Size = new System.Drawing.Size(470, 339);
            this.ResumeLayout(false);
        }
    }
}
