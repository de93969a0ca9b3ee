/*
 * Hosts a fixed-size Scan Properties window with OK and Cancel buttons in a fill panel, plus four
 * empty toolbar dock areas bound to one toolbars manager. Either button closes the form. A caller
 * sets ToolbarName and Tag. SetScanWizardToolbarStatus then packs them and the form's DialogResult
 * into a Hashtable and hands it to the delegates added through the setScanWizardToolbarStatus
 * event.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using DbScanner;
using System.Collections;

namespace DbScanner
{
	public class frmScanProperties : System.Windows.Forms.Form
	{
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Created in InitializeComponent to own the toolbars manager, so disposing the form also
		/// disposes the manager.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel frmScanProperties_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmScanProperties_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmScanProperties_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmScanProperties_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmScanProperties_Toolbars_Dock_Area_Bottom;
        public string ToolbarName;
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.frmScanProperties_Fill_Panel = new System.Windows.Forms.Panel();
            this._frmScanProperties_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmScanProperties_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmScanProperties_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmScanProperties_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.frmScanProperties_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(357, 241);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(276, 241);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmScanProperties_Fill_Panel
            // 
            this.frmScanProperties_Fill_Panel.Controls.Add(this.btnCancel);
            this.frmScanProperties_Fill_Panel.Controls.Add(this.btnOK);
            this.frmScanProperties_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmScanProperties_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmScanProperties_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.frmScanProperties_Fill_Panel.Name = "frmScanProperties_Fill_Panel";
            this.frmScanProperties_Fill_Panel.Size = new System.Drawing.Size(443, 276);
            this.frmScanProperties_Fill_Panel.TabIndex = 0;
            // 
            // _frmScanProperties_Toolbars_Dock_Area_Left
            // 
            this._frmScanProperties_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmScanProperties_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._frmScanProperties_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmScanProperties_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmScanProperties_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._frmScanProperties_Toolbars_Dock_Area_Left.Name = "_frmScanProperties_Toolbars_Dock_Area_Left";
            this._frmScanProperties_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 276);
            this._frmScanProperties_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            // 
            // _frmScanProperties_Toolbars_Dock_Area_Right
            // 
            this._frmScanProperties_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmScanProperties_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._frmScanProperties_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmScanProperties_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmScanProperties_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(443, 0);
            this._frmScanProperties_Toolbars_Dock_Area_Right.Name = "_frmScanProperties_Toolbars_Dock_Area_Right";
            this._frmScanProperties_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 276);
            this._frmScanProperties_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmScanProperties_Toolbars_Dock_Area_Top
            // 
            this._frmScanProperties_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmScanProperties_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._frmScanProperties_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmScanProperties_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmScanProperties_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmScanProperties_Toolbars_Dock_Area_Top.Name = "_frmScanProperties_Toolbars_Dock_Area_Top";
            this._frmScanProperties_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(443, 0);
            this._frmScanProperties_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmScanProperties_Toolbars_Dock_Area_Bottom
            // 
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 276);
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.Name = "_frmScanProperties_Toolbars_Dock_Area_Bottom";
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(443, 0);
            this._frmScanProperties_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmScanProperties
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(443, 276);
            this.Controls.Add(this.frmScanProperties_Fill_Panel);
            this.Controls.Add(this._frmScanProperties_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmScanProperties_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmScanProperties_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._frmScanProperties_Toolbars_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScanProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scan Properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmScanProperties_FormClosing);
            this.frmScanProperties_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
        #endregion
        Hashtable hasParam = new Hashtable();
        /// <summary>
        /// Backing delegate for the event below, which the add and remove accessors combine into.
        /// </summary>
        private DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus du;
        public event DbScanner.Helpers.Ultils.SetScanWizardToolbarStatus setScanWizardToolbarStatus
        {
            // Synchronized locks on the form instance, so concurrent add and remove calls cannot
            // lose a subscriber.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                du += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                du -= value;
            }
        }

        public frmScanProperties()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Close is called explicitly, so the form closes whether it was shown with Show or
        /// ShowDialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmScanProperties_FormClosing(object sender, FormClosingEventArgs e)
        {
               
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SetScanWizardToolbarStatus()
        {
            // A new table is made on each call because Hashtable.Add throws on a key left over
            // from an earlier call.
            hasParam = new Hashtable();
            hasParam.Add("ToolbarName", ToolbarName);
            hasParam.Add("dlgResult", DialogResult);
            hasParam.Add("Close", this.Tag);
            du(hasParam);
        }
    }
}
