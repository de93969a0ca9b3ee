/*
 * Tracks expected versus actual batch, document and page counts for a scan profile, along with the
 * names of the batches involved. ProfilesLog is the XML root list of ProfileLog entries, and its
 * lookups find an entry by profile id or by a batch name in InvalidBatches. The batch-name
 * constructor fills the actual counts by reading the batch from the batch directory through
 * DbScannerHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DbScanner.Helpers;
using System.IO;

namespace DbScanner.BusinessEntities
{
    public class ProfileLog
    {
        public long Id { get; set; }
        public string ProfileId { get; set; }
        public string ScanDateTime { get; set; }
        public int ExpBatch { get; set; }
        public int ExpDoc { get; set; }
        public int ExpPage { get; set; }
        public int ActBatch { get; set; }
        public int ActDoc { get; set; }
        public int ActPage { get; set; }
        public int PageSide { get; set; }
        public int DiscardedPage { get; set; }
        public List<InvalidBatch> InvalidBatches { get; set; }

        public ProfileLog(string profileId)
        {
            InvalidBatches = new List<InvalidBatch>();
            ProfileId = profileId;
            // Id is the current tick count. ScanDateTime records the same moment as 14 digits, in
            // day, month, year, hour, minute, second order.
            Id = DateTime.Now.Ticks;
            ScanDateTime = string.Format("{0:ddMMyyyyHHmmss}", DateTime.Now);
        }

        public ProfileLog()
        {
            InvalidBatches = new List<InvalidBatch>();
        }

        /// <summary>
        /// Builds a log for one named batch and counts what is on disk. For example, a batch with
        /// three documents of 2, 4 and 1 pages gives ActBatch 1, ActDoc 3 and ActPage 7.
        /// </summary>
        public ProfileLog(string batchname, bool b)
        {            
            this.InvalidBatches = new List<InvalidBatch>();
            this.InvalidBatches.Add(new InvalidBatch { Name = batchname });

            int countDocCount = 0, countPageCount = 0;           

            Batch batchFound = new Batch();
            string message = "", path = "";

            // When the batch directory is not found, the constructor stops here. InvalidBatches
            // then holds the one name and every Act count stays zero.
            if (!DbScannerHelper.GetBatchDir(ref path))
                return;

            foreach (InvalidBatch item in InvalidBatches)
            {
                batchFound = new Batch();
                batchFound.Name = item.Name;
                batchFound.Path = path + "\\" + batchFound.Name;

                // ReadBatch fills batchFound.Documents from the folder built just above.
                DbScannerHelper.ReadBatch(ref batchFound, ref message);

                countDocCount += batchFound.Documents.Count;
                foreach (Document doc in batchFound.Documents)
                    countPageCount += doc.Pages.Count;
            }

            ActBatch = this.InvalidBatches.Count;
            ActDoc = countDocCount;
            ActPage = countPageCount;
        }
    }

    public class InvalidBatch
    {
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Profiles", Namespace = "", IsNullable = false)]
    public class ProfilesLog : List<ProfileLog>
    {
        public ProfilesLog() { }

        public List<ProfileLog> GetByID(string profileId)
        {
            // FindAll returns an empty list, not null, when no log has the id, so callers receive
            // an empty list in that case.
            List<ProfileLog> list = this.FindAll(x => x.ProfileId == profileId);
            if (list != null || list.Count > 0)
                return list;

            return null;
        }

        public ProfileLog GetByBatchName(List<string> lstBatch)
        {
            // Returns the first log, in list order, whose InvalidBatches holds any of the given
            // names, or null when none does.
            foreach (ProfileLog item in this)
            {
                var invBatches = item.InvalidBatches;
                InvalidBatch batch = invBatches.Find(ib => lstBatch.Contains(ib.Name));
                if (batch != null)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// If no log holds the name, the profileLogFound passed in is used as it is.
        /// </summary>
        public void GetByBatchList(string name, ref string lstInvBatch, ref string lstBatch, ref ProfileLog profileLogFound)
        {
            foreach (ProfileLog item in this)
            {
                var invBatches = item.InvalidBatches;
                InvalidBatch batch = invBatches.Find(ib => ib.Name == name);
                if (batch != null)
                {
                    profileLogFound = item;
                    break;
                }

            }

            // lstInvBatch is filled only when some expected count differs from its actual count,
            // while lstBatch is always filled. Names are appended to whatever the strings already
            // hold.
            if (profileLogFound.ExpBatch != profileLogFound.ActBatch ||
                profileLogFound.ExpDoc != profileLogFound.ActDoc ||
                profileLogFound.ExpPage != profileLogFound.ActPage)
            {

                foreach (InvalidBatch item in profileLogFound.InvalidBatches)
                    lstInvBatch += item.Name + ", ";

                // Drops the trailing comma and space, so batches A and B give "A, B".
                if (lstInvBatch.Length > 0)
                    lstInvBatch = lstInvBatch.Substring(0, lstInvBatch.Length - 2);
            }

            foreach (InvalidBatch item in profileLogFound.InvalidBatches)
                lstBatch += item.Name + ", ";

            if (lstBatch.Length > 0)
                lstBatch = lstBatch.Substring(0, lstBatch.Length - 2);

        }
    }
}
