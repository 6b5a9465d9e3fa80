namespace Dravodor.PodgladPlikow
{
    partial class FormPodgladPlikow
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupPodglad = new DevExpress.XtraEditors.GroupControl();
            this.lbWersja = new System.Windows.Forms.Label();
            this.kontrolkaPodgladPlikow1 = new Dravodor.PodgladPlikow.KontrolkaPodgladPlikow();
            this.groupListaPlikow = new DevExpress.XtraEditors.GroupControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gvListaPlikow = new Dravodor.PodgladPlikow.Controls.KDataGridView();
            this.Lp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RodzajPliku = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NazwaPliku = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btOtworzWZewnetrznymProgramie = new DevExpress.XtraEditors.SimpleButton();
            this.btZamknij = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.bsListaPlikow = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupPodglad)).BeginInit();
            this.groupPodglad.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupListaPlikow)).BeginInit();
            this.groupListaPlikow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvListaPlikow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel1)).BeginInit();
            this.splitContainerControl2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel2)).BeginInit();
            this.splitContainerControl2.Panel2.SuspendLayout();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsListaPlikow)).BeginInit();
            this.SuspendLayout();
            // 
            // groupPodglad
            // 
            this.groupPodglad.Controls.Add(this.lbWersja);
            this.groupPodglad.Controls.Add(this.kontrolkaPodgladPlikow1);
            this.groupPodglad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPodglad.Location = new System.Drawing.Point(0, 0);
            this.groupPodglad.Name = "groupPodglad";
            this.groupPodglad.Size = new System.Drawing.Size(928, 298);
            this.groupPodglad.TabIndex = 1;
            this.groupPodglad.Text = "&Podglad pliku";
            // 
            // lbWersja
            // 
            this.lbWersja.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbWersja.BackColor = System.Drawing.Color.Transparent;
            this.lbWersja.Location = new System.Drawing.Point(631, 4);
            this.lbWersja.Name = "lbWersja";
            this.lbWersja.Size = new System.Drawing.Size(291, 14);
            this.lbWersja.TabIndex = 2;
            this.lbWersja.Text = "v";
            this.lbWersja.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // kontrolkaPodgladPlikow1
            // 
            this.kontrolkaPodgladPlikow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kontrolkaPodgladPlikow1.Location = new System.Drawing.Point(2, 23);
            this.kontrolkaPodgladPlikow1.Name = "kontrolkaPodgladPlikow1";
            this.kontrolkaPodgladPlikow1.Size = new System.Drawing.Size(924, 273);
            this.kontrolkaPodgladPlikow1.TabIndex = 0;
            // 
            // groupListaPlikow
            // 
            this.groupListaPlikow.Controls.Add(this.splitContainerControl1);
            this.groupListaPlikow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupListaPlikow.Location = new System.Drawing.Point(0, 0);
            this.groupListaPlikow.Name = "groupListaPlikow";
            this.groupListaPlikow.Size = new System.Drawing.Size(928, 133);
            this.groupListaPlikow.TabIndex = 1;
            this.groupListaPlikow.Text = "&Lista plików";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.IsSplitterFixed = true;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 23);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gvListaPlikow);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.btOtworzWZewnetrznymProgramie);
            this.splitContainerControl1.Panel2.Controls.Add(this.btZamknij);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(924, 108);
            this.splitContainerControl1.SplitterPosition = 93;
            this.splitContainerControl1.TabIndex = 1;
            // 
            // gvListaPlikow
            // 
            this.gvListaPlikow.AllowUserToAddRows = false;
            this.gvListaPlikow.AllowUserToDeleteRows = false;
            this.gvListaPlikow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvListaPlikow.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Lp,
            this.RodzajPliku,
            this.NazwaPliku});
            this.gvListaPlikow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvListaPlikow.Location = new System.Drawing.Point(0, 0);
            this.gvListaPlikow.MultiSelect = false;
            this.gvListaPlikow.Name = "gvListaPlikow";
            this.gvListaPlikow.ReadOnly = true;
            this.gvListaPlikow.RowHeadersVisible = false;
            this.gvListaPlikow.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvListaPlikow.Size = new System.Drawing.Size(821, 108);
            this.gvListaPlikow.TabIndex = 0;
            // 
            // Lp
            // 
            this.Lp.DataPropertyName = "Lp";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Lp.DefaultCellStyle = dataGridViewCellStyle1;
            this.Lp.FillWeight = 30F;
            this.Lp.Frozen = true;
            this.Lp.HeaderText = "Lp";
            this.Lp.Name = "Lp";
            this.Lp.ReadOnly = true;
            this.Lp.Width = 30;
            // 
            // RodzajPliku
            // 
            this.RodzajPliku.DataPropertyName = "RodzajPliku";
            this.RodzajPliku.FillWeight = 90F;
            this.RodzajPliku.HeaderText = "Rodzaj pliku";
            this.RodzajPliku.Name = "RodzajPliku";
            this.RodzajPliku.ReadOnly = true;
            this.RodzajPliku.Width = 90;
            // 
            // NazwaPliku
            // 
            this.NazwaPliku.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NazwaPliku.DataPropertyName = "NazwaPliku";
            this.NazwaPliku.FillWeight = 300F;
            this.NazwaPliku.HeaderText = "Nazwa pliku";
            this.NazwaPliku.Name = "NazwaPliku";
            this.NazwaPliku.ReadOnly = true;
            // 
            // btOtworzWZewnetrznymProgramie
            // 
            this.btOtworzWZewnetrznymProgramie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOtworzWZewnetrznymProgramie.Location = new System.Drawing.Point(7, 3);
            this.btOtworzWZewnetrznymProgramie.Name = "btOtworzWZewnetrznymProgramie";
            this.btOtworzWZewnetrznymProgramie.Size = new System.Drawing.Size(75, 54);
            this.btOtworzWZewnetrznymProgramie.TabIndex = 0;
            this.btOtworzWZewnetrznymProgramie.Text = "&Otwórz w\r\nprogramie\r\nzewnętrznym";
            this.btOtworzWZewnetrznymProgramie.Click += new System.EventHandler(this.btOtworzWZewnetrznymProgramie_Click);
            // 
            // btZamknij
            // 
            this.btZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btZamknij.Location = new System.Drawing.Point(7, 82);
            this.btZamknij.Name = "btZamknij";
            this.btZamknij.Size = new System.Drawing.Size(75, 23);
            this.btZamknij.TabIndex = 0;
            this.btZamknij.Text = "&Zamknij";
            this.btZamknij.Click += new System.EventHandler(this.btZamknij_Click);
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.groupPodglad);
            this.splitContainerControl2.Panel1.MinSize = 100;
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.groupListaPlikow);
            this.splitContainerControl2.Panel2.MinSize = 133;
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(928, 441);
            this.splitContainerControl2.SplitterPosition = 133;
            this.splitContainerControl2.TabIndex = 2;
            // 
            // FormPodgladPlikow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 441);
            this.Controls.Add(this.splitContainerControl2);
            this.Name = "FormPodgladPlikow";
            this.ShowIcon = false;
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.groupPodglad)).EndInit();
            this.groupPodglad.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupListaPlikow)).EndInit();
            this.groupListaPlikow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvListaPlikow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel1)).EndInit();
            this.splitContainerControl2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel2)).EndInit();
            this.splitContainerControl2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsListaPlikow)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.GroupControl groupPodglad;
        private DevExpress.XtraEditors.GroupControl groupListaPlikow;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton btZamknij;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private System.Windows.Forms.DataGridView gvListaPlikow;
        private KontrolkaPodgladPlikow kontrolkaPodgladPlikow1;
        private System.Windows.Forms.BindingSource bsListaPlikow;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lp;
        private System.Windows.Forms.DataGridViewTextBoxColumn RodzajPliku;
        private System.Windows.Forms.DataGridViewTextBoxColumn NazwaPliku;
        private DevExpress.XtraEditors.SimpleButton btOtworzWZewnetrznymProgramie;
        private System.Windows.Forms.Label lbWersja;
    }
}
