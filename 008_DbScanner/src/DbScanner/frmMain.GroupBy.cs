/*
 * Builds the main grid's two grouped views and the side list of index values for the selected grid
 * rows. GroupByBatch and GroupByProfile reuse the form's table objects: they empty the shared
 * m_BatchesDataSet, add the tables in a fixed order, link them with relations, call FillData, bind
 * the grid and then lay out each band. The band layout has to come after binding, because the
 * bands only exist once the grid has a data source. FillTagData reads the hidden "ReferObject"
 * column of each selected row and writes batch, document and field rows into lvTagData. It uses
 * IsDFHidden to skip fields that the document's profile marks as hidden.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DBQuery.BusinessEntity;
using DBQuery.Common;
using DBQuery.BusinessLogic;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;

using DbCapRemote;
using DbCapAdmin;
using COA.Globalization;

#endregion

namespace DbScanner
{
	public partial class frmMain : DbScanner.BaseForm
	{
		/// <summary>
		/// Returns true only when the list holds a field whose FieldName equals fieldName and whose
		/// Hide flag is set. A null list or a name with no match counts as visible. Find returns
		/// the first match, so with duplicate names the first entry's Hide decides.
		/// </summary>
		private bool IsDFHidden(List<DbScanner.BusinessEntities.DestinationField> dfl, string fieldName)
		{
			// A document with no profile destination-field list shows all of its fields.
			if (dfl == null)
				return false;

			// The == comparison on strings is ordinal and case-sensitive, so "Amount" does not
			// match "amount".
			DbScanner.BusinessEntities.DestinationField df = dfl.Find(delegate(DbScanner.BusinessEntities.DestinationField item) { return (item.FieldName == fieldName); });
			if (df == null)
				return false;
			else
				return df.Hide;
		}

		/// <summary>
		/// Refill the indices data listview according to the current selection on main grid.
		/// </summary>
		private void FillTagData()
		{
			// The list is cleared before the early return, so an empty selection leaves it empty
			// rather than showing the previous selection's data.
			this.lvTagData.Items.Clear();
			if (this.gridMain.Selected.Rows.Count == 0)
				return;

			// These strings fake tree levels in a flat list: document rows get two spaces, field
			// rows get four, and batch rows get none.
			string nIndenBatch = "  ";
			string nIndenDocument = "    ";

			Infragistics.Win.UltraWinListView.UltraListViewItem item = null;
			DataRowView dataRowView = null;
			// Holds the ReferObject entity of each selected row, in the order of the grid's
			// selection collection.
			List<object> parentObjs = new List<object>();
			List<DbScanner.BusinessEntities.DestinationField> dfl = null;

			//Get collection of values in Grid's "ReferObject" column for specified row.
			ProfileData profileData = null;
			DocumentType docType = null;

			// Each selected row's ListObject is read as a DataRowView, because the grid is bound
			// to m_BatchesDataSet and every table carries a ReferObject column.
			foreach (UltraGridRow row in this.gridMain.Selected.Rows)
			{
				dataRowView = row.ListObject as DataRowView;
				parentObjs.Add(dataRowView["ReferObject"]);
			}

			// Paired with EndUpdate at the end of the method so the list repaints once, not once
			// per added item.
			this.lvTagData.BeginUpdate();

			//Collection of Batch, Document, or Page objects.
			if (parentObjs[0] is DbScanner.BusinessEntities.Batch)
			{
				// The first selected object's type picks the branch. The typed foreach then casts
				// every entry to that same type, so the selection is expected to hold one kind of
				// entity only.
				foreach (DbScanner.BusinessEntities.Batch batch in parentObjs)
				{
					// Batch header rows are black with white text and have an empty value column.
					item = new Infragistics.Win.UltraWinListView.UltraListViewItem(MessageFactory.GetString("TreeView_Batch_Name") + ": " + batch.Name, new object[] { "" });
					item.Appearance.BackColor = Color.Black;
					item.Appearance.ForeColor = Color.White;
					this.lvTagData.Items.Add(item);

					foreach (DbScanner.BusinessEntities.Document subItem in batch.Documents)
					{
						// Called before the field loop so that profileData and docType describe
						// this document when the DATE check and GetFieldDisplayName read them.
						SetDocProfileVars(subItem, ref profileData, ref docType);
						dfl = GetDocProfileDestFields(subItem);
						
						// Document header rows are indented one level and shaded dark gray.
						item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenBatch + MessageFactory.GetString("TreeView_DocumentName") + ": " + subItem.Name, new object[] { "" });
						item.Appearance.BackColor = Color.DarkGray;
						this.lvTagData.Items.Add(item);

						foreach (DbScanner.BusinessEntities.DestinationField subSubItem in subItem.DestinationFields)
						{
							// Fields are listed in the document's own DestinationFields order; the
							// profile list dfl only decides visibility.
							if (this.IsDFHidden(dfl, subSubItem.FieldName) == false)
							{
								// The right-hand operand runs only for DbArchive destinations,
								// and it indexes docType.Fields by the field name, so docType must
								// hold the type set by SetDocProfileVars for this document.
								if (subItem.DestinationType == DbScanner.Helpers.DestinationType.DbArchive && docType.Fields[subSubItem.FieldName].FieldType == (int)FieldType.DATE)
								{
									//Default value is DateTime
									item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenDocument + GetFieldDisplayName(subSubItem.FieldName, subSubItem.DisplayName, profileData, docType), new object[] { subSubItem.DefaultValue });
								}
								else
								{
									//Default value is text
									item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenDocument + GetFieldDisplayName(subSubItem.FieldName, subSubItem.DisplayName, profileData, docType), new object[] { subSubItem.DefaultValue });
								}
								// Each visible field row shows the display label indented two
								// levels, with the field's DefaultValue in the value column.
								this.lvTagData.Items.Add(item);
							}
						}
					}
				}
			}
			else if (parentObjs[0] is DbScanner.BusinessEntities.Document)
			{
				// Remembers the batch whose header was written last. A header is written only when
				// a document's ParentBatch differs from it. For example, documents A1, A2, B1, A3
				// give headers A, B, A: adjacent documents of one batch share a header, but
				// non-adjacent ones repeat it.
				DbScanner.BusinessEntities.Batch parentBatch = null;
				foreach (DbScanner.BusinessEntities.Document doc in parentObjs)
				{
					SetDocProfileVars(doc, ref profileData, ref docType);
					dfl = GetDocProfileDestFields(doc);

					// Uses Batch.Equals, so what counts as the same batch depends on how that type
					// defines equality.
					if (parentBatch == null || parentBatch.Equals(doc.ParentBatch) == false)
					{
						parentBatch = doc.ParentBatch;

						item = new Infragistics.Win.UltraWinListView.UltraListViewItem(MessageFactory.GetString("TreeView_Batch_Name") + ": " + parentBatch.Name, new object[] { "" });
						item.Appearance.BackColor = Color.Black;
						item.Appearance.ForeColor = Color.White;
						this.lvTagData.Items.Add(item);
					}

					item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenBatch + MessageFactory.GetString("TreeView_DocumentName") + ": " + doc.Name, new object[] { "" });
					item.Appearance.BackColor = Color.DarkGray;
					this.lvTagData.Items.Add(item);

					foreach (DbScanner.BusinessEntities.DestinationField subItem in doc.DestinationFields)
					{
						if (this.IsDFHidden(dfl, subItem.FieldName) == false)
						{
							// docType.Fields is indexed by field name only for DbArchive
							// documents, so for those every listed field name must exist in the
							// type set by SetDocProfileVars above.
							if (doc.DestinationType == DbScanner.Helpers.DestinationType.DbArchive && docType.Fields[subItem.FieldName].FieldType == (int)FieldType.DATE)
							{
								//Default value is DateTime
								item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenDocument + GetFieldDisplayName(subItem.FieldName, subItem.DisplayName, profileData, docType), new object[] { subItem.DefaultValue });
							}
							else
							{
								//Default value is text
								item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenDocument + GetFieldDisplayName(subItem.FieldName, subItem.DisplayName, profileData, docType), new object[] { subItem.DefaultValue });
							}
							// Same row layout as in the batch branch: indented label, then
							// DefaultValue.
							this.lvTagData.Items.Add(item);
						}
					}
				}
			}
			else if (parentObjs[0] is DbScanner.BusinessEntities.Page)
			{
				// For pages, both the batch and the document header are tracked. Pages get no rows
				// of their own; a document's fields are listed once per run of consecutive
				// selected pages from that document.
				DbScanner.BusinessEntities.Batch parentBatch = null;
				DbScanner.BusinessEntities.Document parentDoc = null;
				foreach (DbScanner.BusinessEntities.Page page in parentObjs)
				{
					// The batch is reached through the page's ParentDocument, so every page must
					// have a parent document.
					if (parentBatch == null || parentBatch.Equals(page.ParentDocument.ParentBatch) == false)
					{
						parentBatch = page.ParentDocument.ParentBatch;

						item = new Infragistics.Win.UltraWinListView.UltraListViewItem(MessageFactory.GetString("TreeView_Batch_Name") + ": " + parentBatch.Name, new object[] { "" });
						item.Appearance.BackColor = Color.Black;
						item.Appearance.ForeColor = Color.White;
						this.lvTagData.Items.Add(item);
					}
					
					if (parentDoc == null || parentDoc.Equals(page.ParentDocument) == false)
					{
						parentDoc = page.ParentDocument;
						// Profile variables are refreshed only when the document changes. Later
						// pages of the same document reuse profileData and docType from this call.
						SetDocProfileVars(parentDoc, ref profileData, ref docType);

						item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenBatch + MessageFactory.GetString("TreeView_DocumentName") + ": " + parentDoc.Name, new object[] { "" });
						item.Appearance.BackColor = Color.DarkGray;
						this.lvTagData.Items.Add(item);

						//Show all of the document's destination fields
						dfl = GetDocProfileDestFields(parentDoc);
						foreach (DbScanner.BusinessEntities.DestinationField subItem in parentDoc.DestinationFields)
						{
							if (this.IsDFHidden(dfl, subItem.FieldName) == false)
							{
								if (parentDoc.DestinationType == DbScanner.Helpers.DestinationType.DbArchive && docType.Fields[subItem.FieldName].FieldType == (int)FieldType.DATE)
								{
									//Default value is DateTime
									item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenDocument + GetFieldDisplayName(subItem.FieldName, subItem.DisplayName, profileData, docType), new object[] { subItem.DefaultValue });
								}
								else
								{
									//Default value is text
									item = new Infragistics.Win.UltraWinListView.UltraListViewItem(nIndenDocument + GetFieldDisplayName(subItem.FieldName, subItem.DisplayName, profileData, docType), new object[] { subItem.DefaultValue });
								}
								this.lvTagData.Items.Add(item);
							}
						}
					}
				}
			}

			// Must run to match BeginUpdate above, or the list stays frozen.
			this.lvTagData.EndUpdate();
		}

		/// <summary>
		/// Display a pseudo tree with rows in the grid being Batches. Underneath each batch are its children (Documents).
		/// Batches don't have fields, so the list view shows nothing on the right.
		/// </summary>
		private void GroupByBatch()
		{
			// Records the current grouping before the data is rebuilt.
			this.m_ViewMode = GroupBy.Batch;

			ToolbarsEventManager tem = this.tbmMainToolbar.EventManager;
			// Value-changed events are switched off so that setting the combo box from code does
			// not raise the toolbar's value-changed event. They are switched back on right after.
			// Index 0 is the batch grouping.
			tem.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
			ComboBoxTool grouping = tbmMainToolbar.Tools["cboGroupBy"] as ComboBoxTool;
			grouping.SelectedIndex = 0;
			tem.SetEnabled(ToolbarEventIds.ToolValueChanged, true);
			
			// The table objects are reused on every regroup. A DataTable can belong to only one
			// DataSet, and the same set cannot take a table twice, so the set is emptied before
			// the tables are added again.
			this.m_BatchesDataSet.Reset();
			this.m_BatchesDataSet.Relations.Clear();
#region Dev Note
			//We would add table one by one. This ensure the order of table in the dataset.
			//The for-each approach doesn't ensure the order, i.e. Page table may be before Bate table.
#endregion
			this.m_BatchesDataSet.Tables.Clear();
			// Batch is added first so it becomes the grid's root band. That is what makes
			// Bands[0], Bands[1] and Bands[2] below mean Batch, Document and Page.
			this.m_BatchesDataSet.Tables.Add(m_BatchTable);
			this.m_BatchesDataSet.Tables.Add(m_DocumentTable);
			this.m_BatchesDataSet.Tables.Add(m_PageTable);
			
			// Relations are looked up by TableName, so the tables must be named "Batch",
			// "Document" and "Page". Relations.Add also creates a unique constraint on the parent
			// key column and a foreign key on the child column, so batch ids must be unique and
			// documents must point to existing batches.
			this.m_BatchesDataSet.Relations.Add("Batch_Document", this.m_BatchesDataSet.Tables["Batch"].Columns["BatchId"]
				, this.m_BatchesDataSet.Tables["Document"].Columns["BatchId"]);
			this.m_BatchesDataSet.Relations.Add("Document_Page", this.m_BatchesDataSet.Tables["Document"].Columns["DocumentId"]
				, this.m_BatchesDataSet.Tables["Page"].Columns["DocumentId"]);

			//Create table and fill data with it.
			this.FillData();

			//Provide data mapping
			this.gridMain.DataSource = this.m_BatchesDataSet;
			//Set the 1st row as selected.
			if (this.gridMain.Rows.Count > 0 && this.gridMain.ActiveRow == null)
			{
				// A root row is activated and selected only when the grid has rows and no active
				// row. This gives Selected.Rows an entry that FillTagData can read.
				this.gridMain.ActiveRow = this.gridMain.Rows[0];
				this.gridMain.Selected.Rows.Add(this.gridMain.ActiveRow);
			}

			// Sorts batches by Status in ascending order (false means not descending). The sort
			// still applies after the Status column is hidden a few lines below.
			this.gridMain.DisplayLayout.Bands[0].SortedColumns.Add("Status", false);
			this.gridMain.DisplayLayout.Bands[0].Columns["BatchId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[0].Columns["ProfileId"].Header.Caption = MessageFactory.GetString("Profile");
			// ActivateOnly lets the user focus and select cells but not edit them; the same is
			// done for every visible column here.
			this.gridMain.DisplayLayout.Bands[0].Columns["ProfileId"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[0].Columns["DestinationId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[0].Columns["Destinations"].Header.Caption = MessageFactory.GetString("Destination");
			this.gridMain.DisplayLayout.Bands[0].Columns["Destinations"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_Batch_Name");
			this.gridMain.DisplayLayout.Bands[0].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[0].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[0].Columns["Status"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[0].Columns["ScanDateTime"].Header.Caption = MessageFactory.GetString("TreeView_ScanDateTime");
			this.gridMain.DisplayLayout.Bands[0].Columns["ScanDateTime"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[0].Columns["NumOfDoc"].Header.Caption = MessageFactory.GetString("TreeView_Documents");
			this.gridMain.DisplayLayout.Bands[0].Columns["NumOfDoc"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[0].Columns["NumOfPage"].Header.Caption = MessageFactory.GetString("TreeView_Pages");
			this.gridMain.DisplayLayout.Bands[0].Columns["NumOfPage"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			// ReferObject holds the entity that FillTagData reads, so it stays in the data but is
			// hidden from view.
			this.gridMain.DisplayLayout.Bands[0].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.Bands[0].ColHeadersVisible = true;
			// Column headers are drawn once per island of sibling batch rows instead of above
			// every row.
			this.gridMain.DisplayLayout.Bands[0].Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.OncePerGroupedRowIsland;

			//Document row just indicates the document name.
			this.gridMain.DisplayLayout.Bands[1].Columns["DocumentId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Columns["BatchId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_DocumentName");
			this.gridMain.DisplayLayout.Bands[1].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[1].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[1].Columns["Status"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			// Document rows show only a name, so their band has no header.
			this.gridMain.DisplayLayout.Bands[1].ColHeadersVisible = false;

			// Bands[2] is the Page band, which exists only because of the Document_Page relation.
			this.gridMain.DisplayLayout.Bands[2].Columns["PageId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Columns["DocumentId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Columns["Name"].Width = 50;
			this.gridMain.DisplayLayout.Bands[2].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[2].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[2].Columns["Status"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.Bands[2].ColHeadersVisible = false;

			// Sizes the columns to fit the rows now visible; the false argument leaves hidden
			// columns unsized.
			this.gridMain.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
		}

		/// <summary>
		/// Display a pseudo tree with rows in the grid being Profiles. Underneath each profile are its children (Batches).
		/// And next is the documents. Profiles don't have fields, so the list view shows nothing on the right.
		/// </summary>
		private void GroupByProfile()
		{
			// Same flow as GroupByBatch, but with Profile as the root. Every band index below is
			// shifted down by one.
			this.m_ViewMode = GroupBy.Profile;

			ToolbarsEventManager tem = this.tbmMainToolbar.EventManager;
			tem.SetEnabled(ToolbarEventIds.ToolValueChanged, false);
			ComboBoxTool grouping = this.tbmMainToolbar.Tools["cboGroupBy"] as ComboBoxTool;
			// Index 1 in the combo box is the profile grouping.
			grouping.SelectedIndex = 1;
			tem.SetEnabled(ToolbarEventIds.ToolValueChanged, true);
			
			this.m_BatchesDataSet.Reset();
			this.m_BatchesDataSet.Relations.Clear();
#region Dev Note
			//We would add table one by one. This ensure the order of table in the dataset.
			//The for-each approach doesn't ensure the order, i.e. Page table may be before Bate table.
#endregion
			this.m_BatchesDataSet.Tables.Clear();
			// Profile is added first so it becomes Bands[0]. Batch, Document and Page then become
			// Bands[1] to Bands[3].
			this.m_BatchesDataSet.Tables.Add(m_ProfileTable);
			this.m_BatchesDataSet.Tables.Add(m_BatchTable);
			this.m_BatchesDataSet.Tables.Add(m_DocumentTable);
			this.m_BatchesDataSet.Tables.Add(m_PageTable);

			// Adds the profile level: batches hang under the profile with the same ProfileId. The
			// same constraint rules apply, so profile ids must be unique.
			this.m_BatchesDataSet.Relations.Add("Profile_Batch", this.m_BatchesDataSet.Tables["Profile"].Columns["ProfileId"]
				, this.m_BatchesDataSet.Tables["Batch"].Columns["ProfileId"]);
			this.m_BatchesDataSet.Relations.Add("Batch_Document", this.m_BatchesDataSet.Tables["Batch"].Columns["BatchId"]
				, this.m_BatchesDataSet.Tables["Document"].Columns["BatchId"]);
			this.m_BatchesDataSet.Relations.Add("Document_Page", this.m_BatchesDataSet.Tables["Document"].Columns["DocumentId"]
				, this.m_BatchesDataSet.Tables["Page"].Columns["DocumentId"]);

			//Create table and fill data with it.
			this.FillData();

			//Provide data mapping
			this.gridMain.DataSource = this.m_BatchesDataSet;

			//Set the 1st row as selected.
			if (this.gridMain.Rows.Count > 0 && this.gridMain.ActiveRow == null)
			{
				// As in GroupByBatch, the first root row, which here is a profile, becomes active
				// and selected only when nothing is active yet.
				this.gridMain.ActiveRow = this.gridMain.Rows[0];
				this.gridMain.Selected.Rows.Add(this.gridMain.ActiveRow);
			}

			// Profiles are sorted by name in ascending order, and their band shows no column
			// headers.
			this.gridMain.DisplayLayout.Bands[0].SortedColumns.Add("Name", false);
			this.gridMain.DisplayLayout.Bands[0].Columns["ProfileId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_ProfileName");
			this.gridMain.DisplayLayout.Bands[0].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[0].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[0].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[0].ColHeadersVisible = false;
			this.gridMain.DisplayLayout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;

			// Batches under each profile are sorted by Status in ascending order, just as the root
			// band is in the batch view.
			this.gridMain.DisplayLayout.Bands[1].SortedColumns.Add("Status", false);
			this.gridMain.DisplayLayout.Bands[1].Columns["BatchId"].Hidden = true;
			// ProfileId is hidden here because the parent profile row already shows it, and it is
			// only the join key.
			this.gridMain.DisplayLayout.Bands[1].Columns["ProfileId"].Hidden = true;
			
			this.gridMain.DisplayLayout.Bands[1].Columns["DestinationId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Columns["Destinations"].Header.Caption = MessageFactory.GetString("Destination");
			this.gridMain.DisplayLayout.Bands[1].Columns["Destinations"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[1].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_Batch_Name");
			this.gridMain.DisplayLayout.Bands[1].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[1].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[1].Columns["Status"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Columns["ScanDateTime"].Header.Caption = MessageFactory.GetString("TreeView_ScanDateTime");
			this.gridMain.DisplayLayout.Bands[1].Columns["ScanDateTime"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[1].Columns["NumOfDoc"].Header.Caption = MessageFactory.GetString("TreeView_Documents");
			this.gridMain.DisplayLayout.Bands[1].Columns["NumOfDoc"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[1].Columns["NumOfPage"].Header.Caption = MessageFactory.GetString("TreeView_Pages");
			this.gridMain.DisplayLayout.Bands[1].Columns["NumOfPage"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[1].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[1].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.Bands[1].ColHeadersVisible = true;
			// The batch band keeps visible headers, drawn once per group of batches under one
			// profile.
			this.gridMain.DisplayLayout.Bands[1].Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.OncePerGroupedRowIsland;

			//Document row just indicates the document name.
			this.gridMain.DisplayLayout.Bands[2].Columns["DocumentId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Columns["BatchId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Columns["Name"].Header.Caption = MessageFactory.GetString("TreeView_DocumentName");
			this.gridMain.DisplayLayout.Bands[2].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[2].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[2].Columns["Status"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[2].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.Bands[2].ColHeadersVisible = false;

			// Bands[3] is the Page band here, laid out the same way as Bands[2] in the batch view.
			this.gridMain.DisplayLayout.Bands[3].Columns["PageId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[3].Columns["DocumentId"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[3].Columns["Name"].Width = 50;
			this.gridMain.DisplayLayout.Bands[3].Columns["Name"].MinWidth = 30;
			this.gridMain.DisplayLayout.Bands[3].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			this.gridMain.DisplayLayout.Bands[3].Columns["Status"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[3].Columns["ReferObject"].Hidden = true;
			this.gridMain.DisplayLayout.Bands[3].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridMain.DisplayLayout.Bands[3].ColHeadersVisible = false;
		}
	}
}
