/*
 * Window that hosts the AxIAGridBiz control axIAG, docked to fill the window and restored from the
 * form's resources. FileImporter creates one to read a file through that control and disposes it
 * afterwards.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace RENSANEX.Component
{
	public class FileImporterForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public AxIAGridBizLib.AxIAGridBiz axIAG;

		public FileImporterForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent leaves components null; axIAG is released through base.Dispose
			// along with the form's other controls.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileImporterForm));
			this.axIAG = new AxIAGridBizLib.AxIAGridBiz();
			((System.ComponentModel.ISupportInitialize)(this.axIAG)).BeginInit();
			this.SuspendLayout();
			// 
			// axIAG
			// 
			this.axIAG.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axIAG.Enabled = true;
			this.axIAG.Location = new System.Drawing.Point(0, 0);
			this.axIAG.Name = "axIAG";
			this.axIAG.OcxState = ((System.Windows.Forms.AxHost.State) (resources.GetObject("axIAG.OcxState")));
			this.axIAG.Size = new System.Drawing.Size(459, 300);
			this.axIAG.TabIndex = 0;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(459, 300);
			this.Controls.Add(this.axIAG);
			this.Name = "MainForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Table";
			((System.ComponentModel.ISupportInitialize)(this.axIAG)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
