/*
 * Holds the front and back file names, rotations and validity flags of one scanned sheet, and
 * reads and writes them as six text lines. ReadFile and WriteFile share one line order: front
 * name, back name, front rotation, back rotation, front ok, back ok. Discard is not part of that
 * format. Delete resolves the file names against the parent Batch's Path, removes the thumbnails
 * and can move the images into a per-batch folder under DbScannerHelper.BatchDeletedFolder. Any
 * failure is reported through Batch.LogError.
 */
using System;
using System.Text;

using DBQuery.BusinessEntity;
using DBQuery.BusinessLogic;
using DbScanner.Helpers;
using System.IO;
using System.Windows.Forms;

namespace DbScanner.BusinessEntities
{
    [Serializable]
    public class ScanImage
    {
        /// <summary>
        /// Gets or sets the front file name.
        /// </summary>
        /// <value>The front file name.</value>
        public string FrontFileName { get; set; }

        /// <summary>
        /// Gets or sets the back file name.
        /// </summary>
        /// <value>The back file name.</value>
        public string BackFileName { get; set; }

        /// <summary>
        /// Gets or sets the front rotation.
        /// </summary>
        /// <value>The front rotation.</value>
        public int FrontRotation { get; set; }

        /// <summary>
        /// Gets or sets the back rotation.
        /// </summary>
        /// <value>The back rotation.</value>
        public int BackRotation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [front image ok].
        /// </summary>
        /// <value><c>true</c> if [front image ok]; otherwise, <c>false</c>.</value>
        public bool FrontImageOk { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [back image ok].
        /// </summary>
        /// <value><c>true</c> if [back image ok]; otherwise, <c>false</c>.</value>
        public bool BackImageOk { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScanImage"/> is discard.
        /// </summary>
        /// <value><c>true</c> if discard; otherwise, <c>false</c>.</value>
        public bool Discard { get; set; }

        /// <summary>
        /// On entry, fhandle must index the line just before the record. The method consumes six
        /// lines and leaves fhandle on the last one read, so the caller continues from fhandle + 1.
        /// The result is a new instance, and the object it is called on is left unchanged.
        /// </summary>
        public ScanImage ReadFile(string[] lines, ref int fhandle)
        {
            int number;
            ScanImage imageInfo = new ScanImage();

            fhandle++;
            imageInfo.FrontFileName = lines[fhandle];
            fhandle++;
            imageInfo.BackFileName = lines[fhandle];
            fhandle++;
            // A rotation line that is not an integer gives 0, because TryParse sets number to 0 on
            // failure.
            int.TryParse(lines[fhandle], out number);
            imageInfo.FrontRotation = number;
            fhandle++;
            int.TryParse(lines[fhandle], out number);
            imageInfo.BackRotation = number;
            fhandle++;
            // The comparison ignores case, so "#true#" counts as true; any other text gives false.
            imageInfo.FrontImageOk = (lines[fhandle].ToUpper() == "#TRUE#") ? true : false;
            fhandle++;
            imageInfo.BackImageOk = (lines[fhandle].ToUpper() == "#TRUE#") ? true : false;

            return imageInfo;
        }

        /// <summary>
        /// Appends the six lines in the order ReadFile expects. The file names go through
        /// Ultils.BuildStringValue, while rotations and flags are written as plain text.
        /// </summary>
        public void WriteFile(ref StringBuilder sb)
        {
            sb.AppendLine(Ultils.BuildStringValue(FrontFileName));
            sb.AppendLine(Ultils.BuildStringValue(BackFileName));
            sb.AppendLine(FrontRotation.ToString());
            sb.AppendLine(BackRotation.ToString());
            sb.AppendLine((FrontImageOk) ? "#TRUE#" : "#FALSE#");
            sb.AppendLine((BackImageOk) ? "#TRUE#" : "#FALSE#");
        }

        /// <summary>
        /// With removeFiles false, nothing is touched and the result is true. With removeFiles
        /// true, thumbnails are always deleted, but the images are only moved when moveFiles is
        /// true. The result is false only when a folder creation or a move fails.
        /// </summary>
        public bool Delete(bool removeFiles, bool moveFiles, Batch parentBatch, string parentType)
        {
            if (removeFiles)
            {
                //Remove thumbnails
                string frontFileName = string.IsNullOrEmpty(FrontFileName) ? string.Empty : Path.Combine(parentBatch.Path, FrontFileName);
                string backFileName = string.IsNullOrEmpty(BackFileName) ? string.Empty : Path.Combine(parentBatch.Path, BackFileName);
                string thmFile;
                if (!string.IsNullOrEmpty(frontFileName))
                {
                    // The thumbnail sits beside the image with a .thm extension; for example,
                    // img001.tif in the batch folder pairs with img001.thm.
                    thmFile = Path.Combine(Path.GetDirectoryName(frontFileName), Path.GetFileNameWithoutExtension(frontFileName)) + ".thm";
                    if (File.Exists(thmFile))
                    {
                        File.Delete(thmFile);
                    }
                }
                if (!string.IsNullOrEmpty(backFileName))
                {
                    thmFile = Path.Combine(Path.GetDirectoryName(backFileName), Path.GetFileNameWithoutExtension(backFileName)) + ".thm";
                    if (File.Exists(thmFile))
                    {
                        File.Delete(thmFile);
                    }
                }

                //Delete images
                bool frontFileExist = false;
                // Existence is checked on the full path inside the batch folder, so only images
                // actually present are moved.
                if (!string.IsNullOrEmpty(FrontFileName) && File.Exists(frontFileName))
                {
                    frontFileExist = true;
                }
                bool backFileExist = false;
                if (!string.IsNullOrEmpty(BackFileName) && File.Exists(backFileName))
                {
                    backFileExist = true;
                }

                if (moveFiles)
                {
                    if (frontFileExist || backFileExist)
                    {
                        bool deletedDirExist = false;
                        string sourceFile = string.Empty;
                        string destFile = string.Empty;
                        string batchDeletedFolder = DbScannerHelper.BatchDeletedFolder;
                        // With no BatchDeletedFolder configured, deletedDirExist stays false: no
                        // image is moved and the method still returns true.
                        if (!string.IsNullOrEmpty(batchDeletedFolder))
                        {
                            // Each batch gets its own subfolder named after the batch inside the
                            // deleted-files folder.
                            batchDeletedFolder = Path.Combine(batchDeletedFolder, parentBatch.Name);
                            try
                            {
                                if (!Directory.Exists(batchDeletedFolder))
                                {
                                    Directory.CreateDirectory(batchDeletedFolder);
                                }
                                deletedDirExist = true;
                            }
                            catch (Exception ex1)
                            {
                                // parentType only labels the error message, for example which kind
                                // of parent item was being deleted.
                                parentBatch.LogError(string.Format("Delete {0} . Unable to create directory. " + ex1.Message, parentType));
                                return false;
                            }
                        }

                        if (deletedDirExist)
                        {
                            if (frontFileExist)
                            {
                                try
                                {
                                    sourceFile = Path.Combine(parentBatch.Path, FrontFileName);
                                    destFile = Path.Combine(batchDeletedFolder, FrontFileName);
                                    // File.Move throws when the destination already exists, so an
                                    // older copy with the same name is deleted first and the newer
                                    // file replaces it.
                                    if (File.Exists(destFile)) { File.Delete(destFile); }
                                    File.Move(sourceFile, destFile);
                                }
                                catch (Exception ex1)
                                {
                                    parentBatch.LogError(string.Format("Delete {0} . File move process failed. " + ex1.Message, parentType));
                                    return false;
                                }                                
                            }
                            // If this back-side move fails, the front image has already been moved
                            // and stays in the deleted folder.
                            if (backFileExist)
                            {
                                try
                                {
                                    sourceFile = Path.Combine(parentBatch.Path, BackFileName);
                                    destFile = Path.Combine(batchDeletedFolder, BackFileName);
                                    if (File.Exists(destFile)) { File.Delete(destFile); }
                                    File.Move(sourceFile, destFile);
                                }
                                catch (Exception ex1)
                                {
                                    parentBatch.LogError(string.Format("Delete {0} . File move process failed. " + ex1.Message, parentType));
                                    return false;
                                }                                
                            }
                        }
                    }
                }
           }

            return true;
        }

        /// <summary>
        /// Invalidates the images.
        /// </summary>
        public void InvalidateImages()
        {
            // Marks both sides as not OK; the image files and names are left unchanged.
            FrontImageOk = false;
            BackImageOk = false;
        }
    }
}
