/*
 * Lets the user prune the named styles that StyleManager holds for one type. The list is filled
 * from StyleManager.GetNames for the type's Name, skipping the default item. Removing an entry
 * only edits the list; StyleManager changes only when the commit button compares the stored names
 * with the items left in the list and removes each missing one. Cancel closes without touching
 * StyleManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Styling;
using GrapeCity.ActiveReports.Chart.Win.Globalization;

namespace GrapeCity.ActiveReports.Chart.Win.Styling
{
	/// <summary>
	/// Summary description for StyleEditForm.
	/// </summary>
	internal sealed class StyleEditForm : Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button3;
		private System.ComponentModel.Container components = null;

        /// <summary/>
        private StyleEditForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.Font = DefaultFontFactory.DefaultWinFormsFont;
            LocalizeComponent();
        }

        private void LocalizeComponent() 
        { 
             this.Text = strings.SubStyle;
             this.button1.Text = strings.WordCommit;
             this.button2.Text = strings.Cancel;
             this.button3.Text = strings.Remove;
        }

        private readonly Type type;

        /// <summary/>
        public StyleEditForm(Type type) : this()
        {
            this.type = type;

            //Populate listBox		
            this.listBox1.Items.Clear();
            foreach (string styleName in StyleManager.GetNames(type.Name))
            {
                // The default entry is never listed, so it cannot be removed here; button1_Click
                // skips it for the same reason.
                if (styleName == StyleManager.ItemDefault) continue;
                this.listBox1.Items.Add(styleName);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleEditForm));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // listBox1
            // 
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.Name = "listBox1";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // StyleEditForm
            // 
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.button2;
            this.ControlBox = false;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleEditForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.ResumeLayout(false);

		}
		#endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Deletion works as a set difference: each stored name that is neither the default nor
            // still in the list is removed for this type, and listed names are left alone. For
            // example, stored {Default, A, B} with only A left in the list removes just B.
            foreach (string styleName in StyleManager.GetNames(this.type.Name))
                if (styleName == StyleManager.ItemDefault) continue;
                else if (!this.listBox1.Items.Contains(styleName))
                    StyleManager.RemoveValue(this.type, styleName);

            this.Close();
        }

        private void button2_Click(object sender, EventArgs e) 
        {
            this.Close();
        }

        private void button3_Click(object sender, EventArgs e) 
        {
            // With nothing selected the click does nothing.
            if (this.listBox1.SelectedItem != null) 
                this.listBox1.Items.Remove(this.listBox1.SelectedItem);
        }
	}
}
