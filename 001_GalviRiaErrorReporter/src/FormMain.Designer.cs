using System.ComponentModel;

namespace GalviRia.ErrorReporter {
    partial class FormMain {
        private IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.Windows.Forms.Panel PanelButtons;
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.PanelIconContent = new System.Windows.Forms.Panel();
            this.LabelText = new System.Windows.Forms.Label();
            this.PanelContent = new System.Windows.Forms.Panel();
            this.PanelIcon = new System.Windows.Forms.Panel();
            this.ButtonSecond = new System.Windows.Forms.Button();
            this.ButtonFirst = new System.Windows.Forms.Button();
            PanelButtons = new System.Windows.Forms.Panel();
            PanelButtons.SuspendLayout();
            this.PanelContent.SuspendLayout();
            this.PanelIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelButtons
            // 
            PanelButtons.AutoSize = true;
            PanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            PanelButtons.Controls.Add(this.ButtonFirst);
            PanelButtons.Controls.Add(this.ButtonSecond);
            PanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            PanelButtons.Location = new System.Drawing.Point(0, 93);
            PanelButtons.Margin = new System.Windows.Forms.Padding(0);
            PanelButtons.MinimumSize = new System.Drawing.Size(280, 48);
            PanelButtons.Name = "PanelButtons";
            PanelButtons.Padding = new System.Windows.Forms.Padding(0, 12, 20, 12);
            PanelButtons.Size = new System.Drawing.Size(284, 48);
            PanelButtons.TabIndex = 0;
            // 
            // PanelIconContent
            // 
            this.PanelIconContent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PanelIconContent.BackgroundImage")));
            this.PanelIconContent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PanelIconContent.Location = new System.Drawing.Point(22, 22);
            this.PanelIconContent.Name = "PanelIconContent";
            this.PanelIconContent.Size = new System.Drawing.Size(36, 36);
            this.PanelIconContent.TabIndex = 0;
            // 
            // LabelText
            // 
            this.LabelText.AutoSize = true;
            this.LabelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelText.Location = new System.Drawing.Point(76, 0);
            this.LabelText.MaximumSize = new System.Drawing.Size(420, 0);
            this.LabelText.MinimumSize = new System.Drawing.Size(280, 0);
            this.LabelText.Name = "LabelText";
            this.LabelText.Padding = new System.Windows.Forms.Padding(0, 16, 16, 16);
            this.LabelText.Size = new System.Drawing.Size(280, 45);
            this.LabelText.TabIndex = 1;
            this.LabelText.Text = "label1";
            // 
            // PanelContent
            // 
            this.PanelContent.AutoSize = true;
            this.PanelContent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PanelContent.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PanelContent.Controls.Add(this.LabelText);
            this.PanelContent.Controls.Add(this.PanelIcon);
            this.PanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelContent.Location = new System.Drawing.Point(0, 0);
            this.PanelContent.Name = "PanelContent";
            this.PanelContent.Size = new System.Drawing.Size(284, 93);
            this.PanelContent.TabIndex = 1;
            // 
            // PanelIcon
            // 
            this.PanelIcon.Controls.Add(this.PanelIconContent);
            this.PanelIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelIcon.Location = new System.Drawing.Point(0, 0);
            this.PanelIcon.MinimumSize = new System.Drawing.Size(44, 0);
            this.PanelIcon.Name = "PanelIcon";
            this.PanelIcon.Size = new System.Drawing.Size(76, 93);
            this.PanelIcon.TabIndex = 0;
            // 
            // ButtonSecond
            // 
            this.ButtonSecond.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonSecond.Dock = System.Windows.Forms.DockStyle.Right;
            this.ButtonSecond.Location = new System.Drawing.Point(190, 12);
            this.ButtonSecond.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.ButtonSecond.Name = "ButtonSecond";
            this.ButtonSecond.Size = new System.Drawing.Size(74, 24);
            this.ButtonSecond.TabIndex = 1;
            this.ButtonSecond.Text = "Cancel";
            this.ButtonSecond.UseVisualStyleBackColor = true;
            this.ButtonSecond.Click += new System.EventHandler(this.ButtonSecond_Click);
            // 
            // ButtonFirst
            // 
            this.ButtonFirst.Dock = System.Windows.Forms.DockStyle.Right;
            this.ButtonFirst.Location = new System.Drawing.Point(116, 12);
            this.ButtonFirst.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.ButtonFirst.Name = "ButtonFirst";
            this.ButtonFirst.Size = new System.Drawing.Size(74, 24);
            this.ButtonFirst.TabIndex = 0;
            this.ButtonFirst.Text = "OK";
            this.ButtonFirst.UseVisualStyleBackColor = true;
            this.ButtonFirst.Click += new System.EventHandler(this.ButtonFirst_Click);
            // 
            // FormMain
            // 
            this.AcceptButton = this.ButtonFirst;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.ButtonSecond;
            this.ClientSize = new System.Drawing.Size(284, 141);
            this.Controls.Add(this.PanelContent);
            this.Controls.Add(PanelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Unexpected error";
            PanelButtons.ResumeLayout(false);
            this.PanelContent.ResumeLayout(false);
            this.PanelContent.PerformLayout();
            this.PanelIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel PanelIconContent;
        private System.Windows.Forms.Label LabelText;
        private System.Windows.Forms.Panel PanelContent;
        private System.Windows.Forms.Panel PanelIcon;
        private System.Windows.Forms.Button ButtonSecond;
        private System.Windows.Forms.Button ButtonFirst;
    }
}
