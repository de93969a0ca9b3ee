using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DbScanner;
using DbScanner.BusinessEntities;
using DbScanner.Helpers;
using Infragistics.Win.UltraWinGrid;

namespace Security.Tests.Editing
{
	/// <summary>
	/// The main window in this process, set up as the program leaves it after signing in (the signed-in user, the batch
	/// folders, one scan profile, the batch tree grouped by batch), over batches written the way a scan writes them. The
	/// dialogs a command opens are answered in turn by the test's answers.
	/// </summary>
	public sealed class MainWindow : IDisposable
	{
		public const string User = "alice";
		public readonly string Root = Path.Combine(Path.GetTempPath(), "DbScannerEditing_" + Guid.NewGuid().ToString("N"));
		public readonly string Scanning, Deleted;
		public readonly ScanProfile Profile = new ScanProfile
		{
			ProfileId = "1",
			ProfileName = "Letters",
			Destination = DestinationType.Indeterminate,
			Tables = new List<DestinationTable> { new DestinationTable { TableName = "Indeterminate", Fields = new List<DestinationField>() } }
		};
		/// <summary>The dialogs shown, as "type: caption" (and ": message" for a message box).</summary>
		public readonly List<string> Dialogs = new List<string>();

		private readonly frmMain form = new frmMain();
		private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		private readonly Timer timer = new Timer { Interval = 50 };
		private readonly string oldScanning = DbScannerHelper.BatchScanningFolder, oldDeleted = DbScannerHelper.BatchDeletedFolder;

		public MainWindow()
		{
			Scanning = Directory.CreateDirectory(Path.Combine(Root, "Scanning")).FullName;
			Deleted = Directory.CreateDirectory(Path.Combine(Root, "Deleted")).FullName;
			DbScannerHelper.BatchScanningFolder = Scanning;
			DbScannerHelper.BatchDeletedFolder = Deleted;
			DbScannerHelper.m_username = DbScannerHelper._username = User;
			// The user's own scan profiles, as sign-in leaves them in the user's DbLogin data and loaded.
			DbScannerHelper.m_currEnvironment = "Live";
			string profiles = DbScannerHelper.SerializeObject(new ScanProfiles { Profile }, typeof(ScanProfiles));
			DbScannerHelper.userXML = "<USER><USERDATA><Live><DbScanner>" + profiles.Substring(profiles.IndexOf("<ScanProfiles")) + "</DbScanner></Live></USERDATA></USER>";
			DbScannerHelper.UserScanProfiles = new List<ScanProfile> { Profile };
			DbScannerHelper.workingBatchLock = new LockFile();
			DbScannerHelper.gbCurrentBatchName = null;
			timer.Tick += Answer;
			timer.Start();
			typeof(frmMain).GetField("m_ProfileList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new ScanProfiles { Profile });
			Call("InitializeUI");
			Call("PopulateGroupByComboBoxTool");
		}

		public void Dispose()
		{
			timer.Dispose();
			form.Dispose();
			DbScannerHelper.BatchScanningFolder = oldScanning;
			DbScannerHelper.BatchDeletedFolder = oldDeleted;
			DbScannerHelper.m_username = DbScannerHelper._username = DbScannerHelper.m_currEnvironment = null;
			DbScannerHelper.userXML = "";
			DbScannerHelper.UserScanProfiles = new List<ScanProfile>();
			DbScannerHelper.Batches.Clear();
			DbScannerHelper.workingBatchLock = new LockFile();
			DbScannerHelper.gbCurrentBatchName = null;
			DbScannerHelper._session = null;
			typeof(DbScannerHelper).GetProperty("GbEventID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
			Directory.Delete(Root, true);
		}

		/// <summary>
		/// Writes a batch as a scan leaves it: a folder holding the batch file and each page's front image pg&lt;n&gt;F.tif (and
		/// back image pg&lt;n&gt;B.tif with duplex), one document D&lt;i&gt; per count given, with that many pages.
		/// </summary>
		public Batch Scan(string name, bool duplex, params int[] pagesPerDocument)
		{
			Batch batch = new Batch { Name = name, Id = name, Path = Directory.CreateDirectory(Path.Combine(Scanning, name)).FullName, ProfileName = Profile.ProfileName, Profile = Profile };
			int n = 0;
			for (int d = 0; d < pagesPerDocument.Length; d++)
			{
				Document document = new Document(batch) { Name = "D" + (d + 1), DestinationName = "Indeterminate" };
				for (int p = 0; p < pagesPerDocument[d]; p++)
				{
					n++;
					Page page = new Page(document) { Name = "pg" + n };
					page.ScanImage.FrontFileName = Image(batch, "pg" + n + "F.tif");
					if (duplex)
						page.ScanImage.BackFileName = Image(batch, "pg" + n + "B.tif");
					document.Pages.Add(page);
				}
				batch.Documents.Add(document);
			}
			DbScannerHelper.WriteBatch(batch);
			return batch;
		}

		private static string Image(Batch batch, string fileName)
		{
			using (Bitmap bitmap = new Bitmap(85, 110))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(Color.White);
				bitmap.Save(Path.Combine(batch.Path, fileName), ImageFormat.Tiff);
			}
			return fileName;
		}

		/// <summary>The batch as its file now reads.</summary>
		public Batch Read(string name)
		{
			Batch batch = new Batch { Name = name, Path = Path.Combine(Scanning, name) };
			string err = "";
			return batch.Get(Path.Combine(batch.Path, name), false, ref err) ? batch : null;
		}

		/// <summary>Refresh Batches: the batches are read again and the tree is rebuilt.</summary>
		public List<Batch> Refresh()
		{
			Run("tbiRefreshBatches");
			return DbScannerHelper.Batches;
		}

		public Batch Batch(string name)
		{
			return DbScannerHelper.Batches.Find(b => b.Name == name);
		}

		/// <summary>Clicks the row of a batch, document or page in the tree.</summary>
		public void Select(object item)
		{
			Call("SetFocusTo", item);
			UltraGrid grid = (UltraGrid)Field("gridMain");
			Call("gridMain_ClickCell", grid, new ClickCellEventArgs(grid.ActiveRow.Cells[0]));
		}

		/// <summary>Runs a menu, toolbar or context-menu command, answering its dialogs with the answers given, in turn.</summary>
		public void Run(string key, params Action<Form>[] dialogAnswers)
		{
			Expect(dialogAnswers);
			Call("ExecuteCommand", key);
			if (answers.Count > 0)
				throw new InvalidOperationException(key + ": " + answers.Count + " dialog(s) not shown; shown: " + string.Join(", ", Dialogs));
		}

		/// <summary>Answers for the dialogs the next call opens.</summary>
		public void Expect(params Action<Form>[] dialogAnswers)
		{
			foreach (Action<Form> a in dialogAnswers)
				answers.Enqueue(a);
		}

		/// <summary>The signed-in archive session holding one document type with the fields given.</summary>
		public void Archive(string documentType, params string[] fields)
		{
			DBQuery.BusinessEntity.DocumentType type = new DBQuery.BusinessEntity.DocumentType { DocumentTypeName = documentType };
			foreach (string field in fields)
				type.Fields.Add(new DBQuery.BusinessEntity.Field { FieldName = field, FieldDisplayName = field });
			DbScannerHelper._session = new DBQuery.BusinessEntity.Session { DocumentTypes = new DBQuery.BusinessEntity.DocumentTypes() };
			DbScannerHelper._session.DocumentTypes.AddDocumentTypes(type);
		}

		public object Call(string method, params object[] args)
		{
			try
			{
				foreach (MethodInfo m in typeof(frmMain).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance))
					if (m.Name == method && m.GetParameters().Length == args.Length)
						return m.Invoke(form, args);
				throw new MissingMethodException(method);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		public object Field(string name)
		{
			return typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private void Answer(object sender, EventArgs e)
		{
			foreach (Form dialog in new ArrayList(Application.OpenForms))
			{
				if (!dialog.Modal || !dialog.Visible || dialog.InvokeRequired)
					continue;
				FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				Dialogs.Add(dialog.GetType().Name + ": " + dialog.Text + (message == null ? "" : ": " + message.GetValue(dialog)));
				if (answers.Count == 0)
				{
					dialog.DialogResult = DialogResult.Cancel;
					throw new InvalidOperationException("Unexpected dialog " + Dialogs[Dialogs.Count - 1]);
				}
				try
				{
					answers.Dequeue()(dialog);
				}
				catch (Exception x)
				{
					dialog.DialogResult = DialogResult.Cancel;
					throw new InvalidOperationException("Answering " + Dialogs[Dialogs.Count - 1], x);
				}
				return;
			}
		}

		/// <summary>Presses a message box's button.</summary>
		public static Action<Form> Press(DialogResult result)
		{
			return dialog => dialog.DialogResult = result;
		}

		/// <summary>Types into the dialog's text boxes, top to bottom, and presses OK.</summary>
		public static Action<Form> Type(params string[] texts)
		{
			return dialog =>
			{
				List<TextBox> boxes = new List<TextBox>();
				foreach (Control c in All(dialog))
					if (c is TextBox && !((TextBox)c).ReadOnly)
						boxes.Add((TextBox)c);
				boxes.Sort((a, b) => a.Top.CompareTo(b.Top));
				for (int i = 0; i < texts.Length; i++)
					boxes[i].Text = texts[i];
				OK(dialog);
			};
		}

		/// <summary>Picks an item of the dialog's list and presses OK.</summary>
		public static Action<Form> Pick(string item)
		{
			return dialog =>
			{
				ListBox list = null;
				foreach (Control c in dialog.Controls)
					list = list ?? c as ListBox;
				list.SelectedItem = item;
				OK(dialog);
			};
		}

		private static void OK(Form dialog)
		{
			Button ok = dialog.AcceptButton as Button;
			foreach (Control c in All(dialog))
				if (ok == null && c is Button && (c.Text == "OK" || c.Name == "btnSecure" || c.Name == "btnOpen"))
					ok = (Button)c;
			ok.PerformClick();
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}
	}
}
