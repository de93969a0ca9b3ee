/*
 * Designer half of the form: it builds the sources list view and five buttons, wires their click
 * and double-click handlers plus the form's Load and Shown events, and releases the components
 * container on disposal.
 */
using System;
using System.Windows.Forms;

namespace DbAcquire
{
    partial class frmdbacScanSourcesConfig
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Extra cleanup runs only for an explicit Dispose, not from the finalizer, and only if
            // a components container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvSources = new System.Windows.Forms.ListView();
            this.btnCreateNew = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvSources
            // 
            this.lvSources.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvSources.FullRowSelect = true;
            this.lvSources.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvSources.HideSelection = false;
            this.lvSources.Location = new System.Drawing.Point(0, 0);
            this.lvSources.MultiSelect = false;
            this.lvSources.Name = "lvSources";
            this.lvSources.Size = new System.Drawing.Size(557, 155);
            this.lvSources.TabIndex = 0;
            this.lvSources.UseCompatibleStateImageBehavior = false;
            this.lvSources.View = System.Windows.Forms.View.Details;
            this.lvSources.DoubleClick += new System.EventHandler(lvSources_DoubleClick);

            // 
            // btnCreateNew
            // 
            this.btnCreateNew.Location = new System.Drawing.Point(0, 171);
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Size = new System.Drawing.Size(75, 23);
            this.btnCreateNew.TabIndex = 1;
            this.btnCreateNew.Text = "Create";
            this.btnCreateNew.UseVisualStyleBackColor = true;
            this.btnCreateNew.Click += new System.EventHandler(btnCreateNew_Click);

            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(162, 171);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(75, 23);
            this.btnConfig.TabIndex = 3;
            this.btnConfig.Text = "Configure";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(btnConfig_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(243, 171);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(482, 171);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(81, 171);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 2;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(btnCopy_Click);

            // 
            // frmdbacScanSourcesConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(557, 205);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.btnCreateNew);
            this.Controls.Add(this.lvSources);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmdbacScanSourcesConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "";
            this.Text = "Scan Sources";
            this.Load += new System.EventHandler(frmdbacScanSourcesConfig_Load);
            this.Shown += new System.EventHandler(frmdbacScanSourcesConfig_Shown);
            this.ResumeLayout(false);

        }


        #endregion
        
        /// <summary>
        /// Stays null unless assigned, which is why Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvSources;
        private System.Windows.Forms.Button btnCreateNew;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnCopy;


    } // partial class frmdbacScanSourcesConfig
}
