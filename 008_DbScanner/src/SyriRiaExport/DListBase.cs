/*
 * Keeps an ordered list of scanned pages, each with a front side and an optional back, and reads
 * and writes it as a comma-separated list file whose first line is a header. Pages come from
 * LoadPages, using either string arrays or a file, or from BuildDefaultDocumentList. Side
 * positions run 1, 2, 3 across fronts and backs, and the side lookups, copying, comparison and
 * Write all work over that one list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SyriRiaExport
{
	public class DListBase
	{
		/// <summary>
		/// Replaced by the array loader and by the Pages setter, cleared by the file loader, and
		/// added to by BuildDefaultDocumentList without being cleared.
		/// </summary>
		List<Page> m_pages;
		public string Header { get { return m_header; } }
		string m_header = "";
		
		public DListBase()
		{
			this.m_pages = new List<Page>();
		}

		/// <summary>
		/// Returns true if succeeded. The error message is returned in strerrmsg.
		/// </summary>
		public bool LoadPages(string folder, List<string[]> arrpages, ref string strerrmsg)
		{
			// Positions count sides, not pages: a two-sided first page takes 1 and 2, so the next
			// page's front is 3.
			int cur_pos = 1;
	
			m_pages = new List<Page>();
			Folder = folder;
			foreach(string[] arrval in arrpages)
				{
				Page pg = new Page();
				int rotate = 0;
				
				// Any bad entry clears the list and returns false, so a failed load leaves no
				// partial pages.
				if(arrval.Length != 4) // FrontName, FrontRotation, BackName, BackRotation
				{
					strerrmsg = "Illegal data input to document list generator";
					m_pages.Clear();
					return false;
				}

				if (arrval[0] == null || arrval[0] == "" || arrval[1] == null)
				{
					strerrmsg = "Illegal data input to document list generator";
					m_pages.Clear();
					return false;
				}

				pg.FrontName = arrval[0];
				
				if (int.TryParse(arrval[1], out rotate) == true)
					pg.FrontRotation = rotate;
				else
				{
					strerrmsg = "Illegal data input to document list generator";
					m_pages.Clear();
					return false;
				}
				pg.FrontPosition=cur_pos;
				cur_pos++;
				// A null or empty back name leaves BackName unset and takes no position; a back
				// that is present needs a rotation that parses, and a null arrval[3] also fails.
				if((arrval[2] != null) && (arrval[2] != ""))
				{
					pg.BackName = arrval[2];
					if (int.TryParse(arrval[3], out rotate) == true)
						pg.BackRotation = rotate;
					else
					{
						strerrmsg = "Illegal data input to document list generator";
						m_pages.Clear();
						return false;
					}
					pg.BackPosition=cur_pos;
					cur_pos++;
				}
				this.m_pages.Add(pg);
			}
			return true;
		}

		string m_folder = "";
		/// <summary>
		/// Example: "C:\scan\b1\list.dl" gives "C:\scan\b1"; a name with no backslash, or with one
		/// only at index 0, gives "".
		/// </summary>
		string GetFolder()
		{
			string dstrpath = "";
			
			if (m_filename == null)
				return "";

			int i = m_filename.LastIndexOf("\\");
			if (i <= 0)
				dstrpath = "";
			else
				dstrpath = m_filename.Substring(0, i);
			return dstrpath;
		}
		public string Folder
		{
			get { return m_folder; }
			set { m_folder = value; }	
		}
		/// <summary>
		/// Counts fronts plus each non-null back; for example, three pages with one back give 4.
		/// </summary>
		public int GetSidesCount()
		{
			int Cnt = 0;
			foreach (Page record in m_pages) 
			{
				Cnt++;
				if( record.BackName != null) Cnt = Cnt + 1;
			}
			return Cnt;
		}
		public List<Page> Pages 
		{
			get { return m_pages; }
			set { m_pages = value; }
		}
		string m_filename;
		public string Filename 
		{
			get 
			{
				return m_filename;
			}
			set
			{
				m_filename = value;
			}
		}
		// returns the page at side position npos from start of document. Works in image view (as sides are treated individually here)
		public Page GetPageBySidePosition(int npos, ref bool back) 
		{
			// Scans in order and sets back to show which side matched; back is left unchanged when
			// null is returned.
			foreach (Page rec in m_pages) 
			{
				if(rec.FrontPosition == npos) 
				{
					 back = false;
					return rec;
				}
				if(rec.BackName != null)
				{
					if((rec.BackPosition) == npos)
					{
						back = true;
						return rec;
					}
				}
			}
			return null;
		}
		// returns the page at side position npos from start of document and its index in document. Works in image view (as sides are treated individually here)
		public Page GetPageBySidePosition(int npos, ref bool back, ref int pageidx) 
		{
			// pageidx counts the pages passed before the match, so it is the zero-based index of
			// the returned page; when nothing matches it equals the page count.
			pageidx = 0;
			foreach (Page rec in m_pages) 
			{
				if(rec.FrontPosition == npos) 
				{
					back = false;
					return rec;
				}
				if(rec.BackName != null)
				{
					if((rec.BackPosition) == npos)
					{
						back = true;
						return rec;
					}
				}
				pageidx += 1;
			}
			return null;
		}

		// loads the pages ; sets the filename first
		public virtual bool LoadPages( ref string err)
		{
			// Reloads from the current Filename; the overload below overwrites Filename, Folder
			// and the page list.
			return LoadPages(m_filename, ref err);
		}
		public virtual bool LoadPages(string filename, ref string err)
		{
			Page pg;
			string fname=null;
			string frot=null;
			string fname2=null;
			string frot2=null;
			char[] delim = ",".ToCharArray();
			int pos;
			int position = 0;
			char enclose = '"';
		
			m_filename = filename;
			m_folder = GetFolder();
			m_pages.Clear();
			try
			{
				string line;
				using (StreamReader sr = File.OpenText(filename))
				{
					// First line is the header
					m_header = sr.ReadLine();
					// An empty or missing first line rejects the file; otherwise double quotes are
					// stripped from the header and it is kept for Write.
					if (m_header == null || m_header == "")
					{
						err = "Incorrect dl format";
						return false;
					}
					m_header = m_header.Replace(enclose.ToString(), "");

					while ((line = sr.ReadLine()) != null)
					{
						// Splitting on every comma means that a name containing a comma produces
						// more than four parts and fails the whole load.
						string[] arr = line.Split(delim);
						// On a format error, pages already read from earlier lines stay in the
						// list.
						if (arr.Length != 4)
						{
							err = "Incorrect dl format";
							return false;
						}
						pg = new Page();
						fname = arr[0].Replace(enclose.ToString(), "");
						frot = arr[1].Replace(enclose.ToString(), "");
						fname2 = arr[2].Replace(enclose.ToString(), "");
						frot2 = arr[3].Replace(enclose.ToString(), "");
					    // A line with an empty front name is skipped without error and takes no
					    // position.
					    if (fname != "")
					    {
						    pg.FrontName = fname;
						    position += 1;
						    pg.FrontPosition = position;
						    if (Int32.TryParse(frot, out pos) == false)
						    {
							    err = "Incorrect dl format";
							    return false;
						    }
						    pg.FrontRotation = pos;
						    if(fname2 != "") 
						    {
							    pg.BackName = fname2;
							    if (Int32.TryParse(frot2, out pos) == false)
							    {
								    err = "Incorrect dl format";
								    return false;
							    }
							    pg.BackRotation = pos;
							    position += 1;
							    pg.BackPosition = position;
							    m_pages.Add(pg);
						    }
						    else	// back not set
						    {
							    m_pages.Add(pg);
						    }
					    }
					} // line
				} // sr
				return true;
			}
			catch (IOException ie)
			{
				// Only IOException becomes an error message; other exceptions from opening or
				// reading reach the caller.
				err = "dl read. " + ie.Message;
			}
			return false;
		}

		/// <summary>
		/// Builds file names based on extension and adds to front part of the page array
		/// Front always has an entry and there is no back side.
		/// </summary>
		/// <param name="blob"></param>
		/// <param name="numpages"></param>
		/// <param name="extn"></param>
		public void BuildDefaultDocumentList(int blob, int numpages, string extn)
		{
			// Appends without clearing: numpages 3 with ".tif" adds pg1.tif, pg2.tif and pg3.tif
			// at positions 1 to 3, with no backs.
			for(int j = 0; j < numpages; j++)
			{
				Page pge = new Page();
				pge.FrontName = "pg" + (j+1) + extn;
				pge.FrontRotation = 0;
				pge.FrontPosition = j + 1;
				m_pages.Add(pge);
			}
		}
		/// <summary>
		/// Builds a new list with a field-by-field copy of each page, so editing the copy's pages
		/// does not touch these ones. Header is not copied and stays empty. The new list is both
		/// assigned to outpages and returned.
		/// </summary>
		public DListBase Copy(ref DListBase outpages)
		{
			outpages = new DListBase();

			outpages.Filename = m_filename;
			outpages.Folder = m_folder;
			foreach (Page rec in m_pages)
			{
				Page pge = new Page();
				pge.FrontName = rec.FrontName;
				pge.FrontFileName = rec.FrontFileName;
				pge.FrontRotation = rec.FrontRotation;
				pge.FrontPosition = rec.FrontPosition;
				pge.BackName = rec.BackName;
				pge.BackFileName = rec.BackFileName;
				pge.BackRotation = rec.BackRotation;
				pge.BackPosition = rec.BackPosition;
				outpages.Pages.Add(pge);
			}
			return outpages;
		}

		// Returns true if all pages are the same in this and in 'pages'
		// May return false if there is difference in order.
		public bool EqualPages(DListBase pages)
		{
			int i = 0;
			if (this.m_pages.Count != pages.Pages.Count)
				return false;
			foreach (Page rec in this.m_pages)
			{
				if (rec.FrontName != pages.Pages[i].FrontName || rec.FrontFileName != pages.Pages[i].FrontFileName ||
					rec.FrontRotation != pages.Pages[i].FrontRotation || rec.FrontPosition != pages.Pages[i].FrontPosition ||
					rec.BackName != pages.Pages[i].BackName || rec.BackFileName != pages.Pages[i].BackFileName ||
					rec.BackRotation != pages.Pages[i].BackRotation || rec.BackPosition != pages.Pages[i].BackPosition)
					return false;
				i = i + 1;
			}
			return true;
		}

		public bool Write(string FileName, ref string err)
		{
			return Write(FileName, this.m_header, ref err);
		}
		/// <summary>
		/// Writes the header, then one line per page such as "a.tif",90,"b.tif",0, or
		/// "a.tif",90,"",0 when there is no back. LoadPages strips these quotes when reading, and
		/// File.CreateText replaces any existing file.
		/// </summary>
		public bool Write(string FileName, string header, ref string err)
		{
			try
			{
				using (StreamWriter sw = File.CreateText(FileName))
				{
					sw.WriteLine(header);
					string line;
					foreach (Page rec in this.m_pages)
					{
						line = "";
						line = "\""+ rec.FrontName+"\"," + rec.FrontRotation + ",";
						if (rec.BackName == null)
						{
							line = line + "\"\",0";
						}
						else
						{
							line = line + "\"" + rec.BackName + "\"," + rec.BackRotation;
						}
						sw.WriteLine(line);
					}
				}
			}
			catch (Exception ex)
			{
				err = "Write dl file error\n" + ex.Message;
				return false;
			}
			return true;
		}
	}
}
