/*
 * Builds a fixed-size modal dialog of scanner page settings for the front and back sides: a
 * picking rectangle with an enable box, a unit choice and four 0–600 integer editors, a rotation
 * choice, and a blank-page threshold in bytes. It also holds shared prescan and page timeout
 * values. The dialog closes through OK or Cancel. No shown code loads or reads these values.
 */
using System.Drawing;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;

namespace DbScanner
{
	/// <summary>
	/// All controls are private fields and the class exposes no property for them, so a caller gets
	/// only the DialogResult back.
	/// </summary>
	public class frmScannerPageSetup : BaseForm
	{
		private Infragistics.Win.Misc.UltraGroupBox gbFrontPickingRectangle;
		private Infragistics.Win.Misc.UltraGroupBox gbBackPickingRectangle;
		/// <summary>
		/// Offers the data values "In", which starts checked, and "Pixel".
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraOptionSet rdoMeasure;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEnable;
		private Infragistics.Win.Misc.UltraLabel lblWidth;
		private Infragistics.Win.Misc.UltraLabel lblLeft;
		private Infragistics.Win.Misc.UltraLabel lblTop;
		private Infragistics.Win.Misc.UltraLabel lblHeight;
		/// <summary>
		/// Editors 1 to 4 line up by position with the front Top, Left, Width and Height labels.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor1;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor4;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor3;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor2;
		/// <summary>
		/// Editors 8, 7, 6 and 5 line up with the back Top, Left, Width and Height labels, in that
		/// order.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor5;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor6;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraGroupBox gbFrontRotation;
		private Infragistics.Win.Misc.UltraGroupBox gbBackRotation;
		/// <summary>
		/// Rotation items carry the string data values "0", "90", "180" and "270".
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet2;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet3;
		private Infragistics.Win.Misc.UltraGroupBox gbFrontThreshold;
		/// <summary>
		/// Only MinValue 0 is set on the threshold editors, so their maximum and numeric type are
		/// library defaults.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor9;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThreshold;
		private Infragistics.Win.Misc.UltraGroupBox gbBackThreshold;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor10;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor2;
		private Infragistics.Win.Misc.UltraGroupBox gbOptions;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor11;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor12;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		/// <summary>
		/// The buttons set DialogResult and are the form's AcceptButton and CancelButton, so Enter
		/// and Esc close the dialog too.
		/// </summary>
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null and this check
				// skips the call.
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem19 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem20 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem21 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            this.gbFrontPickingRectangle = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumericEditor3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumericEditor2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblHeight = new Infragistics.Win.Misc.UltraLabel();
            this.lblWidth = new Infragistics.Win.Misc.UltraLabel();
            this.lblLeft = new Infragistics.Win.Misc.UltraLabel();
            this.lblTop = new Infragistics.Win.Misc.UltraLabel();
            this.rdoMeasure = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.chkEnable = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gbBackPickingRectangle = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraNumericEditor6 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraNumericEditor7 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor8 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.gbFrontRotation = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSet2 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.gbBackRotation = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSet3 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.gbFrontThreshold = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor9 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkThreshold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gbBackThreshold = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor10 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraCheckEditor2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gbOptions = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor12 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor11 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.gbFrontPickingRectangle)).BeginInit();
            this.gbFrontPickingRectangle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoMeasure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBackPickingRectangle)).BeginInit();
            this.gbBackPickingRectangle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFrontRotation)).BeginInit();
            this.gbFrontRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBackRotation)).BeginInit();
            this.gbBackRotation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFrontThreshold)).BeginInit();
            this.gbFrontThreshold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBackThreshold)).BeginInit();
            this.gbBackThreshold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOptions)).BeginInit();
            this.gbOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFrontPickingRectangle
            // 
            this.gbFrontPickingRectangle.Controls.Add(this.ultraNumericEditor4);
            this.gbFrontPickingRectangle.Controls.Add(this.ultraNumericEditor3);
            this.gbFrontPickingRectangle.Controls.Add(this.ultraNumericEditor2);
            this.gbFrontPickingRectangle.Controls.Add(this.ultraNumericEditor1);
            this.gbFrontPickingRectangle.Controls.Add(this.lblHeight);
            this.gbFrontPickingRectangle.Controls.Add(this.lblWidth);
            this.gbFrontPickingRectangle.Controls.Add(this.lblLeft);
            this.gbFrontPickingRectangle.Controls.Add(this.lblTop);
            this.gbFrontPickingRectangle.Controls.Add(this.rdoMeasure);
            this.gbFrontPickingRectangle.Controls.Add(this.chkEnable);
            this.gbFrontPickingRectangle.Location = new System.Drawing.Point(12, 12);
            this.gbFrontPickingRectangle.Name = "gbFrontPickingRectangle";
            this.gbFrontPickingRectangle.Size = new System.Drawing.Size(280, 135);
            this.gbFrontPickingRectangle.TabIndex = 0;
            this.gbFrontPickingRectangle.Text = "Front Picking Rectangle";
            // 
            // ultraNumericEditor4
            // 
            this.ultraNumericEditor4.Location = new System.Drawing.Point(194, 101);
            this.ultraNumericEditor4.MaxValue = 600;
            this.ultraNumericEditor4.MinValue = 0;
            this.ultraNumericEditor4.Name = "ultraNumericEditor4";
            this.ultraNumericEditor4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor4.PromptChar = ' ';
            this.ultraNumericEditor4.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor4.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor4.SpinIncrement = 0.01;
            this.ultraNumericEditor4.TabIndex = 7;
            // 
            // ultraNumericEditor3
            // 
            this.ultraNumericEditor3.Location = new System.Drawing.Point(194, 74);
            this.ultraNumericEditor3.MaxValue = 600;
            this.ultraNumericEditor3.MinValue = 0;
            this.ultraNumericEditor3.Name = "ultraNumericEditor3";
            this.ultraNumericEditor3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor3.PromptChar = ' ';
            this.ultraNumericEditor3.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor3.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor3.SpinIncrement = 0.01;
            this.ultraNumericEditor3.TabIndex = 7;
            // 
            // ultraNumericEditor2
            // 
            this.ultraNumericEditor2.Location = new System.Drawing.Point(194, 47);
            this.ultraNumericEditor2.MaxValue = 600;
            this.ultraNumericEditor2.MinValue = 0;
            this.ultraNumericEditor2.Name = "ultraNumericEditor2";
            this.ultraNumericEditor2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor2.PromptChar = ' ';
            this.ultraNumericEditor2.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor2.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor2.SpinIncrement = 0.01;
            this.ultraNumericEditor2.TabIndex = 7;
            // 
            // ultraNumericEditor1
            // 
            this.ultraNumericEditor1.Location = new System.Drawing.Point(194, 21);
            this.ultraNumericEditor1.MaxValue = 600;
            this.ultraNumericEditor1.MinValue = 0;
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor1.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor1.SpinIncrement = 0.01;
            this.ultraNumericEditor1.TabIndex = 6;
            // 
            // lblHeight
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.lblHeight.Appearance = appearance1;
            this.lblHeight.Location = new System.Drawing.Point(133, 99);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(55, 23);
            this.lblHeight.TabIndex = 5;
            this.lblHeight.Text = "Height:";
            // 
            // lblWidth
            // 
            appearance3.TextVAlignAsString = "Middle";
            this.lblWidth.Appearance = appearance3;
            this.lblWidth.Location = new System.Drawing.Point(133, 72);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(55, 23);
            this.lblWidth.TabIndex = 4;
            this.lblWidth.Text = "Width:";
            // 
            // lblLeft
            // 
            appearance4.TextVAlignAsString = "Middle";
            this.lblLeft.Appearance = appearance4;
            this.lblLeft.Location = new System.Drawing.Point(133, 45);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(55, 23);
            this.lblLeft.TabIndex = 3;
            this.lblLeft.Text = "Left:";
            // 
            // lblTop
            // 
            appearance5.TextVAlignAsString = "Middle";
            this.lblTop.Appearance = appearance5;
            this.lblTop.Location = new System.Drawing.Point(133, 19);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(55, 23);
            this.lblTop.TabIndex = 2;
            this.lblTop.Text = "Top:";
            // 
            // rdoMeasure
            // 
            this.rdoMeasure.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = "In";
            valueListItem1.DisplayText = "English (in)";
            valueListItem2.DataValue = "Pixel";
            valueListItem2.DisplayText = "Pixels";
            this.rdoMeasure.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.rdoMeasure.ItemSpacingVertical = 10;
            this.rdoMeasure.Location = new System.Drawing.Point(7, 47);
            this.rdoMeasure.Name = "rdoMeasure";
            this.rdoMeasure.Size = new System.Drawing.Size(120, 52);
            this.rdoMeasure.TabIndex = 1;
            // 
            // chkEnable
            // 
            this.chkEnable.Location = new System.Drawing.Point(7, 20);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(120, 20);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable";
            // 
            // gbBackPickingRectangle
            // 
            this.gbBackPickingRectangle.Controls.Add(this.ultraNumericEditor5);
            this.gbBackPickingRectangle.Controls.Add(this.ultraCheckEditor1);
            this.gbBackPickingRectangle.Controls.Add(this.ultraNumericEditor6);
            this.gbBackPickingRectangle.Controls.Add(this.ultraOptionSet1);
            this.gbBackPickingRectangle.Controls.Add(this.ultraNumericEditor7);
            this.gbBackPickingRectangle.Controls.Add(this.ultraLabel4);
            this.gbBackPickingRectangle.Controls.Add(this.ultraNumericEditor8);
            this.gbBackPickingRectangle.Controls.Add(this.ultraLabel3);
            this.gbBackPickingRectangle.Controls.Add(this.ultraLabel1);
            this.gbBackPickingRectangle.Controls.Add(this.ultraLabel2);
            this.gbBackPickingRectangle.Location = new System.Drawing.Point(302, 12);
            this.gbBackPickingRectangle.Name = "gbBackPickingRectangle";
            this.gbBackPickingRectangle.Size = new System.Drawing.Size(280, 135);
            this.gbBackPickingRectangle.TabIndex = 1;
            this.gbBackPickingRectangle.Text = "Back Picking Rectangle";
            // 
            // ultraNumericEditor5
            // 
            this.ultraNumericEditor5.Location = new System.Drawing.Point(193, 101);
            this.ultraNumericEditor5.MaxValue = 600;
            this.ultraNumericEditor5.MinValue = 0;
            this.ultraNumericEditor5.Name = "ultraNumericEditor5";
            this.ultraNumericEditor5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor5.PromptChar = ' ';
            this.ultraNumericEditor5.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor5.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor5.SpinIncrement = 0.01;
            this.ultraNumericEditor5.TabIndex = 15;
            // 
            // ultraCheckEditor1
            // 
            this.ultraCheckEditor1.Location = new System.Drawing.Point(6, 20);
            this.ultraCheckEditor1.Name = "ultraCheckEditor1";
            this.ultraCheckEditor1.Size = new System.Drawing.Size(120, 20);
            this.ultraCheckEditor1.TabIndex = 8;
            this.ultraCheckEditor1.Text = "Enable";
            // 
            // ultraNumericEditor6
            // 
            this.ultraNumericEditor6.Location = new System.Drawing.Point(193, 74);
            this.ultraNumericEditor6.MaxValue = 600;
            this.ultraNumericEditor6.MinValue = 0;
            this.ultraNumericEditor6.Name = "ultraNumericEditor6";
            this.ultraNumericEditor6.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor6.PromptChar = ' ';
            this.ultraNumericEditor6.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor6.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor6.SpinIncrement = 0.01;
            this.ultraNumericEditor6.TabIndex = 16;
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valueListItem3.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem3.DataValue = "In";
            valueListItem3.DisplayText = "English (in)";
            valueListItem4.DataValue = "Pixel";
            valueListItem4.DisplayText = "Pixels";
            this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.ultraOptionSet1.ItemSpacingVertical = 10;
            this.ultraOptionSet1.Location = new System.Drawing.Point(6, 47);
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraOptionSet1.Size = new System.Drawing.Size(120, 52);
            this.ultraOptionSet1.TabIndex = 9;
            // 
            // ultraNumericEditor7
            // 
            this.ultraNumericEditor7.Location = new System.Drawing.Point(193, 47);
            this.ultraNumericEditor7.MaxValue = 600;
            this.ultraNumericEditor7.MinValue = 0;
            this.ultraNumericEditor7.Name = "ultraNumericEditor7";
            this.ultraNumericEditor7.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor7.PromptChar = ' ';
            this.ultraNumericEditor7.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor7.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor7.SpinIncrement = 0.01;
            this.ultraNumericEditor7.TabIndex = 17;
            // 
            // ultraLabel4
            // 
            appearance16.TextVAlignAsString = "Middle";
            this.ultraLabel4.Appearance = appearance16;
            this.ultraLabel4.Location = new System.Drawing.Point(132, 19);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(55, 23);
            this.ultraLabel4.TabIndex = 10;
            this.ultraLabel4.Text = "Top:";
            // 
            // ultraNumericEditor8
            // 
            this.ultraNumericEditor8.Location = new System.Drawing.Point(193, 21);
            this.ultraNumericEditor8.MaxValue = 600;
            this.ultraNumericEditor8.MinValue = 0;
            this.ultraNumericEditor8.Name = "ultraNumericEditor8";
            this.ultraNumericEditor8.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor8.PromptChar = ' ';
            this.ultraNumericEditor8.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor8.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor8.SpinIncrement = 0.01;
            this.ultraNumericEditor8.TabIndex = 14;
            // 
            // ultraLabel3
            // 
            appearance24.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance24;
            this.ultraLabel3.Location = new System.Drawing.Point(132, 45);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(55, 23);
            this.ultraLabel3.TabIndex = 11;
            this.ultraLabel3.Text = "Left:";
            // 
            // ultraLabel1
            // 
            appearance25.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance25;
            this.ultraLabel1.Location = new System.Drawing.Point(132, 99);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(55, 23);
            this.ultraLabel1.TabIndex = 13;
            this.ultraLabel1.Text = "Height:";
            // 
            // ultraLabel2
            // 
            appearance27.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance27;
            this.ultraLabel2.Location = new System.Drawing.Point(132, 72);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(55, 23);
            this.ultraLabel2.TabIndex = 12;
            this.ultraLabel2.Text = "Width:";
            // 
            // gbFrontRotation
            // 
            this.gbFrontRotation.Controls.Add(this.ultraOptionSet2);
            this.gbFrontRotation.Location = new System.Drawing.Point(13, 154);
            this.gbFrontRotation.Name = "gbFrontRotation";
            this.gbFrontRotation.Size = new System.Drawing.Size(279, 51);
            this.gbFrontRotation.TabIndex = 2;
            this.gbFrontRotation.Text = "Front Rotation";
            // 
            // ultraOptionSet2
            // 
            this.ultraOptionSet2.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valueListItem7.DataValue = "0";
            valueListItem7.DisplayText = "0";
            valueListItem11.DataValue = "90";
            valueListItem11.DisplayText = "90";
            valueListItem13.DataValue = "180";
            valueListItem13.DisplayText = "180";
            valueListItem15.DataValue = "270";
            valueListItem15.DisplayText = "270";
            this.ultraOptionSet2.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem11,
            valueListItem13,
            valueListItem15});
            this.ultraOptionSet2.ItemSpacingHorizontal = 35;
            this.ultraOptionSet2.Location = new System.Drawing.Point(7, 20);
            this.ultraOptionSet2.Name = "ultraOptionSet2";
            this.ultraOptionSet2.Size = new System.Drawing.Size(257, 23);
            this.ultraOptionSet2.TabIndex = 0;
            // 
            // gbBackRotation
            // 
            this.gbBackRotation.Controls.Add(this.ultraOptionSet3);
            this.gbBackRotation.Location = new System.Drawing.Point(303, 154);
            this.gbBackRotation.Name = "gbBackRotation";
            this.gbBackRotation.Size = new System.Drawing.Size(279, 51);
            this.gbBackRotation.TabIndex = 3;
            this.gbBackRotation.Text = "Back Rotation";
            // 
            // ultraOptionSet3
            // 
            this.ultraOptionSet3.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valueListItem18.DataValue = "0";
            valueListItem18.DisplayText = "0";
            valueListItem19.DataValue = "90";
            valueListItem19.DisplayText = "90";
            valueListItem20.DataValue = "180";
            valueListItem20.DisplayText = "180";
            valueListItem21.DataValue = "270";
            valueListItem21.DisplayText = "270";
            this.ultraOptionSet3.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem18,
            valueListItem19,
            valueListItem20,
            valueListItem21});
            this.ultraOptionSet3.ItemSpacingHorizontal = 35;
            this.ultraOptionSet3.Location = new System.Drawing.Point(6, 19);
            this.ultraOptionSet3.Name = "ultraOptionSet3";
            this.ultraOptionSet3.Size = new System.Drawing.Size(257, 23);
            this.ultraOptionSet3.TabIndex = 4;
            // 
            // gbFrontThreshold
            // 
            this.gbFrontThreshold.Controls.Add(this.ultraNumericEditor9);
            this.gbFrontThreshold.Controls.Add(this.chkThreshold);
            this.gbFrontThreshold.Location = new System.Drawing.Point(13, 212);
            this.gbFrontThreshold.Name = "gbFrontThreshold";
            this.gbFrontThreshold.Size = new System.Drawing.Size(279, 49);
            this.gbFrontThreshold.TabIndex = 4;
            this.gbFrontThreshold.Text = "Front Delete Blank Page Threshold";
            // 
            // ultraNumericEditor9
            // 
            this.ultraNumericEditor9.Location = new System.Drawing.Point(133, 19);
            this.ultraNumericEditor9.MinValue = 0;
            this.ultraNumericEditor9.Name = "ultraNumericEditor9";
            this.ultraNumericEditor9.PromptChar = ' ';
            this.ultraNumericEditor9.Size = new System.Drawing.Size(131, 21);
            this.ultraNumericEditor9.TabIndex = 1;
            // 
            // chkThreshold
            // 
            this.chkThreshold.Location = new System.Drawing.Point(7, 20);
            this.chkThreshold.Name = "chkThreshold";
            this.chkThreshold.Size = new System.Drawing.Size(120, 20);
            this.chkThreshold.TabIndex = 0;
            this.chkThreshold.Text = "Threshold (bytes)";
            // 
            // gbBackThreshold
            // 
            this.gbBackThreshold.Controls.Add(this.ultraNumericEditor10);
            this.gbBackThreshold.Controls.Add(this.ultraCheckEditor2);
            this.gbBackThreshold.Location = new System.Drawing.Point(303, 212);
            this.gbBackThreshold.Name = "gbBackThreshold";
            this.gbBackThreshold.Size = new System.Drawing.Size(279, 49);
            this.gbBackThreshold.TabIndex = 5;
            this.gbBackThreshold.Text = "Back Delete Blank Page Threshold";
            // 
            // ultraNumericEditor10
            // 
            this.ultraNumericEditor10.Location = new System.Drawing.Point(132, 19);
            this.ultraNumericEditor10.MinValue = 0;
            this.ultraNumericEditor10.Name = "ultraNumericEditor10";
            this.ultraNumericEditor10.PromptChar = ' ';
            this.ultraNumericEditor10.Size = new System.Drawing.Size(131, 21);
            this.ultraNumericEditor10.TabIndex = 3;
            // 
            // ultraCheckEditor2
            // 
            this.ultraCheckEditor2.Location = new System.Drawing.Point(6, 20);
            this.ultraCheckEditor2.Name = "ultraCheckEditor2";
            this.ultraCheckEditor2.Size = new System.Drawing.Size(120, 20);
            this.ultraCheckEditor2.TabIndex = 2;
            this.ultraCheckEditor2.Text = "Threshold (bytes)";
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.ultraNumericEditor12);
            this.gbOptions.Controls.Add(this.ultraLabel6);
            this.gbOptions.Controls.Add(this.ultraNumericEditor11);
            this.gbOptions.Controls.Add(this.ultraLabel5);
            this.gbOptions.Location = new System.Drawing.Point(13, 268);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(569, 51);
            this.gbOptions.TabIndex = 6;
            this.gbOptions.Text = "Options";
            // 
            // ultraNumericEditor12
            // 
            this.ultraNumericEditor12.Location = new System.Drawing.Point(422, 17);
            this.ultraNumericEditor12.MaxValue = 600;
            this.ultraNumericEditor12.MinValue = 0;
            this.ultraNumericEditor12.Name = "ultraNumericEditor12";
            this.ultraNumericEditor12.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor12.PromptChar = ' ';
            this.ultraNumericEditor12.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor12.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor12.SpinIncrement = 0.01;
            this.ultraNumericEditor12.TabIndex = 10;
            // 
            // ultraLabel6
            // 
            appearance55.TextVAlignAsString = "Middle";
            this.ultraLabel6.Appearance = appearance55;
            this.ultraLabel6.Location = new System.Drawing.Point(297, 17);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(119, 23);
            this.ultraLabel6.TabIndex = 9;
            this.ultraLabel6.Text = "Page Timeout (secs):";
            // 
            // ultraNumericEditor11
            // 
            this.ultraNumericEditor11.Location = new System.Drawing.Point(132, 19);
            this.ultraNumericEditor11.MaxValue = 600;
            this.ultraNumericEditor11.MinValue = 0;
            this.ultraNumericEditor11.Name = "ultraNumericEditor11";
            this.ultraNumericEditor11.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Integer;
            this.ultraNumericEditor11.PromptChar = ' ';
            this.ultraNumericEditor11.Size = new System.Drawing.Size(71, 21);
            this.ultraNumericEditor11.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor11.SpinIncrement = 0.01;
            this.ultraNumericEditor11.TabIndex = 8;
            // 
            // ultraLabel5
            // 
            appearance64.TextVAlignAsString = "Middle";
            this.ultraLabel5.Appearance = appearance64;
            this.ultraLabel5.Location = new System.Drawing.Point(7, 19);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(119, 23);
            this.ultraLabel5.TabIndex = 7;
            this.ultraLabel5.Text = "Prescan (cache):";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.btnCancel);
            this.ultraGroupBox1.Controls.Add(this.btnOK);
            this.ultraGroupBox1.Location = new System.Drawing.Point(13, 326);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(569, 37);
            this.ultraGroupBox1.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(204, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // frmScannerPageSetup
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(594, 369);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.gbBackThreshold);
            this.Controls.Add(this.gbFrontThreshold);
            this.Controls.Add(this.gbBackRotation);
            this.Controls.Add(this.gbFrontRotation);
            this.Controls.Add(this.gbBackPickingRectangle);
            this.Controls.Add(this.gbFrontPickingRectangle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScannerPageSetup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Source Properties";
            ((System.ComponentModel.ISupportInitialize)(this.gbFrontPickingRectangle)).EndInit();
            this.gbFrontPickingRectangle.ResumeLayout(false);
            this.gbFrontPickingRectangle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoMeasure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBackPickingRectangle)).EndInit();
            this.gbBackPickingRectangle.ResumeLayout(false);
            this.gbBackPickingRectangle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFrontRotation)).EndInit();
            this.gbFrontRotation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBackRotation)).EndInit();
            this.gbBackRotation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFrontThreshold)).EndInit();
            this.gbFrontThreshold.ResumeLayout(false);
            this.gbFrontThreshold.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbBackThreshold)).EndInit();
            this.gbBackThreshold.ResumeLayout(false);
            this.gbBackThreshold.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbOptions)).EndInit();
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		public frmScannerPageSetup()
		{
			// Creates and positions every control, so it must run before any control is used.
			InitializeComponent();
		}
	}
}
