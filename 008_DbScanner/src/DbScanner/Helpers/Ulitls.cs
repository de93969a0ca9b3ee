/*
 * Provides small conversion helpers (icon to bitmap, date parsing and formatting, quote handling)
 * and a list-view draw filter that replaces the thumbnails of file-backed items with their own
 * image. The filter is installed on an UltraListView: GetPhasesToFilter picks out image areas of
 * items whose Tag is a FileInfo, and DrawElement then clones the item's image, rotates it by the
 * page's stored rotation code, scales it to the element and centres it.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using System.Drawing;
using System.IO;
using DbScanner.BusinessEntities;
using System.Globalization;

namespace DbScanner.Helpers
{
    public static class Ultils
    {


        /// <summary>
        /// The returned bitmap has the icon's size with the icon drawn at the top-left; the caller
        /// owns and must dispose it.
        /// </summary>
        public static Bitmap ConvetIconToBitmap(Icon icon)
        {
            var bmp = new Bitmap(icon.Width, icon.Height);
            var g = Graphics.FromImage(bmp);
            g.DrawIcon(icon, 0, 0);
            g.Dispose();

            return bmp;
        }

        /// <summary>
        /// Strips every double-quote character and writes the result back into the same array, so
        /// the caller's array is changed and also returned.
        /// </summary>
        public static string[] ReplaceSingleQuote(string[] stringArray)
        {
            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = stringArray[i].Replace("\"", string.Empty);
            }
            return stringArray;
        }


        public static string BuildStringValue(string value)
        {
            return "\"" + value + "\"";
        }

        /// <summary>
        /// A parse failure is not reported: dt keeps the default DateTime value (year 1, January
        /// 1). Input must be day-first with a 24-hour time, for example day 5, month 3 with time
        /// 14:30:00.
        /// </summary>
        public static DateTime ConvertToDateTime(string date, string time)
        {
            DateTime dt = new DateTime();
            DateTime.TryParseExact(date + " " + time, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            return dt;
        }

        /// <summary>
        /// Day and month are zero-padded to two digits and the year is not padded, so day 5, month
        /// 3 gives "05/03/" followed by the year.
        /// </summary>
        public static string ConvertToUKDateString(DateTime dateTime)
        {
            string dayString;
            string monthString;
            var day = dateTime.Day;
            dayString = day.ToString();
            if (dayString.Length == 1)
            {
                dayString = "0" + dayString;
            }
            var month = dateTime.Month;
            monthString = month.ToString();
            if (monthString.Length == 1)
            {
                monthString = "0" + monthString;
            }
            return dayString + "/" + monthString + "/" + dateTime.Year;
        }

        public delegate void SetScanWizardToolbarStatus(System.Collections.Hashtable hasParam);

        public delegate void UpdateScanProfileValue(ScanProfile scanProfile);
    }



    public class UltraListViewThumbnailDrawFilter : IUIElementDrawFilter
    {
        private UltraListView listView;

        /// <summary>
        /// Sets the thumbnail image size on the list view as soon as the filter is created, so
        /// every thumbnail area is laid out at that size.
        /// </summary>
        public UltraListViewThumbnailDrawFilter(UltraListView listView, Size imageSize)
        {
            this.listView = listView;
            this.listView.ViewSettingsThumbnails.ImageSize = imageSize;
        }

        /// <summary>
        /// Walks up from the image area to its item element; only items tagged with a FileInfo are
        /// filtered, and only before their child elements draw.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            UltraListViewIconicImageAreaUIElement element = drawParams.Element as UltraListViewIconicImageAreaUIElement;
            UltraListViewItemUIElement elementItem = element != null ? element.GetAncestor(typeof(UltraListViewItemUIElement)) as UltraListViewItemUIElement : null;
            UltraListViewItem item = elementItem != null ? elementItem.Item : null;
            if (item != null && item.Tag is System.IO.FileInfo)
            {
                return DrawPhase.BeforeDrawChildElements;
            }
            return DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            UltraListViewIconicImageAreaUIElement element = drawParams.Element as UltraListViewIconicImageAreaUIElement;
            if (element != null)
            {
                // Rotation codes 1, 2 and 3 map to 90, 180 and 270 degrees; any other code leaves
                // angle 0. The front file name is tested first, so a path containing both names
                // takes the front rotation.
                UltraListViewItem item = element.GetContext(typeof(UltraListViewItem)) as UltraListViewItem;
                System.IO.FileInfo fileInfo = item.Tag as System.IO.FileInfo;
                if (fileInfo == null)
                    return false;
                // Extensions are compared case-insensitively against png, emf, tiff, tif, jpg and
                // bmp.
                bool isImage = string.Equals(fileInfo.Extension.ToLower(), ".png", StringComparison.InvariantCultureIgnoreCase) ||
                               string.Equals(fileInfo.Extension.ToLower(), ".emf", StringComparison.InvariantCultureIgnoreCase) ||
                               string.Equals(fileInfo.Extension.ToLower(), ".tiff", StringComparison.InvariantCultureIgnoreCase) ||
                               string.Equals(fileInfo.Extension.ToLower(), ".tif", StringComparison.InvariantCultureIgnoreCase) ||
                               string.Equals(fileInfo.Extension.ToLower(), ".jpg", StringComparison.InvariantCultureIgnoreCase) ||
                               string.Equals(fileInfo.Extension.ToLower(), ".bmp", StringComparison.InvariantCultureIgnoreCase);
                Image img = null;
                try
                {
                    float angle = 0;
                    var page = item.SubItems[0].Value as Page;
                    if (page != null && page.ScanImage != null)
                    {
                        int rotation = 0;
                        if (item.Tag.ToString().Contains(page.ScanImage.FrontFileName))
                        {
                            rotation = page.ScanImage.FrontRotation;
                        }
                        else if (item.Tag.ToString().Contains(page.ScanImage.BackFileName))
                        {
                            rotation = page.ScanImage.BackRotation;
                        }

                        if (rotation == 1)
                        {
                            angle = 90;
                        }
                        else if (rotation == 2)
                        {
                            angle = 180;
                        }
                        else if (rotation == 3)
                        {
                            angle = 270;
                        }

                    }

                    if (!isImage)
                        return false;

                    // The item's image is cloned so that rotating and disposing the working copy
                    // leave the Appearance image untouched.
                    if (item.Appearance.Image != null)
                    {
                        img = (Image)item.Appearance.Image;
                        img = (Image)img.Clone();
                    }
                    else
                    {
                        img = null;
                    }



                    // After rotation the pre-rotation clone is no longer needed and is disposed;
                    // the rotated bitmap takes its place.
                    if (angle != 0)
                    {
                        Image cloned = img;
                        img = RotateImage(img, angle);
                        cloned.Dispose();
                    }
                }
                catch { }



                if (img == null)
                    return false;

                // Remove the default image that the UltraListView will draw
                element.ChildElements.Clear();

                // Scales to the element while keeping the image's proportions. Element 100x80 with
                // image 200x100: ratio 2, landscape, so 100x40. Image 100x200: ratio 0.5, so
                // height 80 and width 50. A square image takes the else branch.
                Size imageSize = Size.Empty;
                Rectangle elementRect = element.Rect;
                Size imgSize = img.Size;
                double aspectRatio = (double)imgSize.Width / (double)imgSize.Height;
                bool landscape = aspectRatio > 1;
                if (landscape)
                {
                    imageSize.Width = elementRect.Width;
                    imageSize.Height = (int)((double)elementRect.Height / aspectRatio);
                }
                else
                {
                    imageSize.Height = elementRect.Height;
                    imageSize.Width = (int)((double)elementRect.Width * aspectRatio);
                }

                var borderRect = element.RectInsideBorders;

                // Centres within the border-inset rectangle: with borders at (1,1) sized 98x78 and
                // a 100x40 image, X = 1+49-50 = 0 and Y = 1+39-20 = 20.
                var imageLoc = borderRect.Location;
                imageLoc.X += (borderRect.Width / 2) - (imageSize.Width / 2);
                imageLoc.Y += (borderRect.Height / 2) - (imageSize.Height / 2);
                Rectangle imageRect = new Rectangle(imageLoc, imageSize);

                if (img != null)
                {
                    
                    drawParams.Graphics.DrawImage(img, imageRect);
                    if (isImage)
                    {
                        img.Dispose();
                    }
                }
                    

                return true;
            }
            return false;
        }

        /// <summary>
        /// Rotates about the image centre on a canvas of the original width and height.
        /// </summary>
        private Bitmap RotateImage(Image img, float angle)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            Graphics gfx = Graphics.FromImage(bmp);
            gfx.TranslateTransform((float)img.Width / 2, (float)img.Height / 2);
            gfx.RotateTransform(angle);
            gfx.TranslateTransform(-(float)img.Width / 2, -(float)img.Height / 2);
            gfx.DrawImage(img, new Rectangle(Convert.ToInt32(20), 0, img.Width, img.Height));
            gfx.Dispose();
            
            return bmp;
        }

    }
}
