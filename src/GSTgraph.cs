using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Font = System.Drawing.Font;


public class GSTgraph
{
    const string SctBlk = "ScoutB";

    /// <summary>
    /// Screenshot DPI Auto-Detekt-Hack
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct DEVMODE
    {
        private const Int32 CCHDEVICENAME = 32;
        private const Int32 CCHFORMNAME = 32;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
        public String dmDeviceName;
        public Int16 dmSpecVersion;
        public Int16 dmDriverVersion;
        public Int16 dmSize;
        public Int16 dmDriverExtra;
        public Int32 dmFields;
        public Int32 dmPositionX;
        public Int32 dmPositionY;
        public ScreenOrientation dmDisplayOrientation;
        public Int32 dmDisplayFixedOutput;
        public Int16 dmColor;
        public Int16 dmDuplex;
        public Int16 dmYResolution;
        public Int16 dmTTOption;
        public Int16 dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
        public String dmFormName;
        public Int16 dmLogPixels;
        public Int32 dmBitsPerPel;
        public Int32 dmPelsWidth;
        public Int32 dmPelsHeight;
        public Int32 dmDisplayFlags;
        public Int32 dmDisplayFrequency;
        public Int32 dmICMMethod;
        public Int32 dmICMIntent;
        public Int32 dmMediaType;
        public Int32 dmDitherType;
        public Int32 dmReserved1;
        public Int32 dmReserved2;
        public Int32 dmPanningWidth;
        public Int32 dmPanningHeight;
    }

    [DllImport("user32.dll")]
    static extern bool EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

    [Conditional("DEBUG")]
    private static void dbgi(string s)
    {
    }

    public static decimal getScalingFactor()
    {
        var screen = Screen.PrimaryScreen;
        DEVMODE dm = new DEVMODE();
        dm.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
        // Mode -1 asks for the current settings; dmSize must be filled in first, because the call
        // uses it to know how much of the struct it may write.
        EnumDisplaySettings(screen.DeviceName, -1, ref dm);
        // Ratio of the primary screen's physical pixel width to the width Windows reports to this
        // process. For example, 2880 physical / 1920 logical gives 1.50; a DPI-aware process or
        // 100 % scaling gives 1.00.
        return Math.Round(Decimal.Divide(dm.dmPelsWidth, screen.Bounds.Width), 2);
    }

    /// <summary>
    /// entnommen aus https://stackoverflow.com/questions/5893950/c-sharp-high-quality-screen-print 
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="fn"></param>
    /// <returns></returns>
    public static void screenShot(int left, int top, int width, int height, string fn)
    {
        try
        {
            Rectangle bounds = Screen.GetBounds(Point.Empty);
            using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.CopyFromScreen(new Point(bounds.Left, bounds.Top), Point.Empty, bounds.Size);
                }
                Rectangle cloneRect = new Rectangle(left, top, width, height);
                PixelFormat format = bitmap.PixelFormat;
                using (var x = bitmap.Clone(cloneRect, format))
                    x.Save(fn, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(GST.msgEx(ex), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public static void colOut(string s, ConsoleColor FCol = ConsoleColor.Black, ConsoleColor BCol = ConsoleColor.White)
    {
        ConsoleColor FC = Console.ForegroundColor;
        ConsoleColor BC = Console.BackgroundColor;
        Console.ForegroundColor = FCol;
        Console.BackgroundColor = BCol;
        Console.WriteLine(s);
        Console.ForegroundColor = FC;
        Console.BackgroundColor = BC;
    }

    public static void colOutWarn(string s)
    {
        ConsoleColor FC = Console.ForegroundColor;
        ConsoleColor BC = Console.BackgroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.BackgroundColor = ConsoleColor.Yellow;
        Console.WriteLine(s);
        Console.ForegroundColor = FC;
        Console.BackgroundColor = BC;
    }


    public static string SetHighDPIAware(bool forAllUsers = false)
    {
        // returns "SET" or eine Fehlermeldung

        if (getScalingFactor() <= 1)
        { // we don't need a DPI registry settings entry
            return "SET"; // act like DPI-Unaware is already set 
        }

        String AppPath = Assembly.GetExecutingAssembly().Location;

        RegistryKey baseKey;
        if (forAllUsers) baseKey = Registry.LocalMachine;
        else baseKey = Registry.CurrentUser;

        string curVal = GST.GetRegKey(
            baseKey,
            @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers",
            AppPath   // HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers
                      //
                      // "GDIDPISCALING DPIUNAWARE" für Harte Texturierung
                      // "DPIUNAWARE" für weiche Texturierung und Fehler im CmdLineForm 
                      //
            );

        // Only writes to the registry when HIGHDPIAWARE is absent, so calling this on every start
        // leaves an existing entry unchanged.
        if (!curVal.Contains("HIGHDPIAWARE"))
        {
            if (string.IsNullOrEmpty(curVal))
            {
                return GST.SetRegKey(
                    baseKey,
                    @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers",
                    AppPath,   // HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers
                               //
                    "~ HIGHDPIAWARE"); ;                            // Bin ich DPI aware?
            }
            else
            {
                // The longer phrase is tested first so that both words are swapped together;
                // testing DPIUNAWARE alone would leave GDIDPISCALING in front of HIGHDPIAWARE.
                if (curVal.Contains("GDIDPISCALING DPIUNAWARE"))    // Hardscaling
                    curVal = curVal.Replace("GDIDPISCALING DPIUNAWARE", "HIGHDPIAWARE");
                else if (curVal.Contains("DPIUNAWARE"))             // softscaling
                    curVal = curVal.Replace("DPIUNAWARE", "HIGHDPIAWARE");
                else
                { // some unknwon key words are set, preserve them by prepend HIGHDPIAWARE
                    bool inserted = false;
                    foreach (string ckWord in curVal.Split(' '))
                    {
                        // This is a substring test on one list string, so a word counts as a match
                        // when it appears anywhere in it, including pieces like "WIN" or a
                        // comma-free part of a name.
                        if ("WIN95, WIN98, WINXPSP2, VISTARTM, VISTASP1, VISTASP2, WIN7RTM, WIN8RTM".Contains(ckWord))
                        {
                            inserted = true;
                            curVal = curVal.Replace(ckWord, "HIGHDPIAWARE " + ckWord);
                            break;
                        }
                    }
                    // When no known word matched, the flag goes at the end so that the words
                    // already stored are kept in their order.
                    if (!inserted) curVal += " HIGHDPIAWARE";
                }
                return GST.SetRegKey(
                    baseKey,
                    @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers",
                    AppPath,   // HKEY_CURRENT_USER\Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers
                               // non standard settings must be perserved!
                    curVal);  
            }
        }
        return "SET"; // HIGHDPIAWARE already set act like it
    }

    public static int cpTo96(Form frm, int i)
    {
        float f = frm.AutoScaleDimensions.Width;
        if (f == 96) return i;
        float fF = (float)(f / 96.0);
        // Reverses cp: at 144 dpi the factor is 1.5, so 150 becomes 100. Result is rounded, so a
        // round trip through cp may differ by one pixel.
        return (int)System.Math.Round(i / fF);
    }

    public static int cp(Form frm, int i)
    {
        float f = frm.AutoScaleDimensions.Width;
        if (f == 96) return i;
        float fF = (float)(f / 96.0);
        // At 144 dpi, 100 becomes 150. Convert.ToInt32 rounds halves to even, so 2.5 becomes 2.
        return Convert.ToInt32(i * fF);
    }

    public static float cpTo96F(Form frm, int i)
    // returns a pixel value in 96 dpi world for a given dpi based world value
    {
        float f = frm.AutoScaleDimensions.Width;
        if (f == 96) return i;
        float fF = (float)(f / 96.0);
        return i / fF;
    }

    public static int cpF(Form frm, string sF)
    {
        // The value is always written with a dot, and float.Parse uses the current culture, so the
        // dot is swapped for the local decimal separator first.
        sF = sF.Replace(".",GST.decSep());
        float i = float.Parse(sF);
        float f = frm.AutoScaleDimensions.Width;
        if (f == 96) return Convert.ToInt32(i);
        float fF = (float)(f / 96.0);
        return Convert.ToInt32(i * fF);
    }

    private static Bitmap ResizeImage(System.Drawing.Image image, int width, int height)
    {
        var destRect = new Rectangle(0, 0, width, height);
        var destImage = new Bitmap(width, height);

        destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

        DrawImageHighQuality(image, destRect, destImage);

        return destImage;
    }

    private static void DrawImageHighQuality(System.Drawing.Image image, Rectangle destRect, Bitmap destImage)
    {
        using (var graphics = Graphics.FromImage(destImage))
        {
            // SourceCopy writes alpha directly instead of blending onto the empty bitmap.
            graphics.CompositingMode = CompositingMode.SourceCopy;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

            using (var wrapMode = new ImageAttributes())
            {
                // TileFlipXY mirrors the edge pixels when sampling outside the source, which keeps
                // a faint border from bleeding in at the image edges.
                wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
            }
        }
    }

    public static Bitmap Resize48pxImageDpiDependent(Form frm, Image img)
    // Buttonbitmaps sind immer 48*48 px groß
    // im 96DPI Bereich sind sie 48, bei 144 72!, bei 200 100!!, bei 300 150
    {
        float f = frm.AutoScaleDimensions.Width;
        // The image is drawn at half the form's scaling width, whatever its own size. At 96 it
        // becomes 48 px, at 144 it becomes 72 px; the height keeps the image's aspect ratio.
        float fScale = img.Width / (f / 2f); // size is always 12 units, so scale = 12/fx x = widthPixel
        int newWidth = Convert.ToInt32(img.Width / fScale);
        int newHeight = Convert.ToInt32(img.Height / fScale);
        return ResizeImage(img, newWidth, newHeight);
    }


    private static string ShortenWordUntilFitsWidth(Graphics g, Font aFnt, string s, int W)
    // returns a string that fits into the given width / ends with "..."
    {
        // When even "..." is too wide, an empty string comes back rather than a string that
        // overflows.
        if ((int)g.MeasureString("...", aFnt).Width > W) return string.Empty;

        // Removes one character per pass until the shortened word plus "..." is narrower than W;
        // at i = 0 only "..." is left, which the check above already showed to fit.
        for (int i = s.Length; i >= 0; i--)
        {
            s = s.Substring(0, i) + "...";
            if (g.MeasureString(s, aFnt).Width < W) break;
        }
        return s;
    }

    private static string doReplaceLargeWords(Graphics g, Font aFnt, string s, int W)
    // replaces large words in a line results will be one line, because it was only on line before
    {
        string sRes = string.Empty;
        foreach (string word in s.Split(' '))
        {
            if (g.MeasureString(word, aFnt).Width > W)
            {
                sRes += ShortenWordUntilFitsWidth(g, aFnt, word, W) + " ";
            }
            else sRes += word + " ";
        }
        // Each word gets a trailing space, so the final one is removed here; the result stays a
        // single line.
        return sRes.TrimEnd();
    }

    public void RenderOneFont(Graphics g, string aText,
        Int32 xStart, Int32 yStart, Int32 aRectWidth, Int32 aRectHeight,
        string aFntName = SctBlk, float aFntSize = 24.0F, Color? aColor = null,
        StringAlignment anAlignment = StringAlignment.Near,
        Int32 aVerticalSpacing = 0, string separator = " ")
    //
    // Springende Buchstaben vermeiden: Corbel-Bold, Arial Narrow ExtraBold
    {
        Color aCol = aColor ?? ColorTranslator.FromHtml("#8CC8E6");

        // The size passed in is halved before use, so the default of 24 draws at 12 points.
        aFntSize = aFntSize / 2.0F;

        Int32 LineAfter = 20; // Abstand am letzten Zeilenende

        if (aRectHeight < aFntSize) return; // Höhe ist zu gering

        // Linienabstand muss bei Erkennungstext UK auf descenderheight gesetzt werden!
        Int32 vSpacing = aVerticalSpacing == 0 ? (Int32)aFntSize + LineAfter : aVerticalSpacing;

        using Font aFnt = new Font(aFntName, aFntSize, FontStyle.Regular);
        using SolidBrush aSB = new SolidBrush(aCol);
        List<string> TextToDraw = new List<string>();
        TextToDraw.Clear();

        foreach (string cLine in aText.Split('\n'))
        {
            string sRestText;
            string cLine2 = cLine.TrimEnd();
            if (g.MeasureString(cLine2, aFnt).Width < aRectWidth)
            { // whole line will fit
                TextToDraw.Add(cLine2);
            }
            else
            {
                cLine2 = doReplaceLargeWords(g, aFnt, cLine2, aRectWidth);
                string[] words = cLine2.Split(' ');

                sRestText = cLine2;
                while (!string.IsNullOrEmpty(sRestText))
                {
                    string sNow = string.Empty;
                    string sPrev = string.Empty;

                    words = sRestText.Split(' ');
                    for (int xx = 0; xx < words.Length; xx++) // 2019-07-26 no limit needed anymore
                    {
                        if (xx > 0)
                            sNow += " " + words[xx];
                        else
                            sNow += words[xx];

                        // Stops at the first word that makes the line too wide; sPrev then holds
                        // the words that did fit.
                        if ((int)g.MeasureString(sNow, aFnt).Width >= aRectWidth) break;
                        sPrev = sNow;

                    }
                    TextToDraw.Add(sPrev);
                    // sPrev is a prefix of sRestText, so cutting off its length moves past the
                    // words already placed. Over-wide words were shortened beforehand, so each
                    // pass places at least one word and the loop ends.
                    sRestText = sRestText.Substring(sPrev.Length).Trim();
                }

            }
        }


        int lineCount = TextToDraw.Count;

        if (lineCount == 0) return;

        int maxLines;
        if (lineCount == 1)
            maxLines = aRectHeight / ((int)aFnt.Size);
        else
        {
            maxLines = aRectHeight / vSpacing;
            // Keeps at least one line even when the box is lower than one line's spacing.
            if (maxLines == 0) maxLines = 1;

        }

        // Text eventuell kürzen
        int lineLast;
        if (lineCount > maxLines)
            lineLast = maxLines - 1;
        else
            lineLast = lineCount - 1;


        string s = TextToDraw[lineLast];

        // Ellipsis is added when lines are dropped or when the last kept line is still too wide.
        if ((lineCount > maxLines) || (g.MeasureString(s, aFnt).Width >= aRectWidth))
        {
            // text muss gekürzt werden
            // letztes ganzes Wort entfernen und durch "..." ersetzen
            if (separator.Equals(" "))
            { // if the last word does not fit, 
                string us = (s + "...");
                string wkLine;
                if (g.MeasureString(us, aFnt).Width < aRectWidth)
                    wkLine = us;
                else if (!s.Contains(separator))                                // if there is only one word try to shorten it
                    wkLine = ShortenWordUntilFitsWidth(g, aFnt, s, aRectWidth);
                else
                    wkLine = s.Substring(0, s.LastIndexOf(separator)) + "..."; // remove last word and add "..."

                TextToDraw[lineLast] = wkLine; // replace the last line, maybe with "..." for separator " " mode
            }
            else
            { // processing name output
                // Leerzeichen am Ende entfernen; a line without separator is kept whole
                int iSep = s.LastIndexOf(separator);
                TextToDraw[lineLast] = s.Substring(0, iSep > -1 ? iSep : s.Length).TrimEnd();
            }
        }



        // Render Lines
        using StringFormat drawFormat = new StringFormat();
        drawFormat.Alignment = anAlignment;
        // Lines are already broken to fit, so GDI+ must not wrap or trim them again.
        drawFormat.FormatFlags = StringFormatFlags.NoWrap;
        drawFormat.Trimming = StringTrimming.None;

        Int32 yNow = yStart;
        int iLineCount = 0;
        foreach (string vv in TextToDraw)
        {
            g.DrawString(vv, aFnt, aSB,
                new RectangleF(xStart, yNow, aRectWidth, aRectHeight), drawFormat);
            yNow += vSpacing;
            iLineCount++;
            // Lines past maxLines are never drawn, even though they remain in the list.
            if (iLineCount == maxLines) return;
        }
    }

    #region
    /// <summary>
    /// Generates new bitmap from oldbitmap with color related to red, green and blue
    /// </summary>
    /// <param name="oriBmp">The original image of type Bitmap</param>
    /// <param name="cB">webColor e.g. Blue: #0000ff, Azure: #F0FFFF (white)  </param>
    /// <param name="cG"></param>
    /// <param name="cR">Red: #FF0000,Chartrose: #7FFF00</param>
    /// <returns>Generated bitmap with colored object</returns>
    public static Bitmap doColor(Bitmap oriBmp, float cR, float cG, float cB)
    {
        #region f&r
        // Matrix values are in the 0 to 1 range, so 0–255 colour values are scaled down first.
        cR = cR / 255;
        cG = cG / 255;
        cB = cB / 255;
        #endregion
        #region matrix

        // Bottom row of a ColorMatrix is an offset added to each channel, so the tint raises R, G
        // and B by the given amounts. For example, cR = 255 adds 1.0 to red, which saturates it;
        // 127.5 adds 0.5.
        ColorMatrix tintMatrix = new ColorMatrix(new float[][]{
                        new float[]{1,  0,  0, 0, 0}, // 00+0*R+0*G+0*B
                        new float[]{0,  1,  0, 0, 0},
                        new float[]{0,  0,  1, 0, 0},
                        new float[]{0,  0,  0, 1, 0},
                        new float[]{cR,  cG,  cB, 0, 1}

            });
        //255 rot 127 grün 255 blue
        //0.5 d.h. 127,5 davon 255 gibt 0.5
        #endregion

        using ImageAttributes att = new ImageAttributes();
        att.SetColorMatrix(tintMatrix);

        Bitmap newBitmap = new Bitmap(oriBmp.Width, oriBmp.Height);
        using Graphics g = Graphics.FromImage(newBitmap);
        Rectangle destRectangle = new Rectangle(0, 0, oriBmp.Width, oriBmp.Height);
        g.DrawImage(oriBmp, destRectangle,
                    0, 0, oriBmp.Width, oriBmp.Height, GraphicsUnit.Pixel, att);

        return newBitmap;
    }

    /// <summary>
    /// convert Color to webColor 
    /// </summary>
    /// <param name="col"></param>
    /// <returns></returns>
    public static string myToHTML(Color col)
    {
        return "#" + col.R.ToString("X2") + col.G.ToString("X2") + col.B.ToString("X2");
    }
    #endregion

    /// <summary>
    /// from http://stackoverflow.com/questions/876473/is-there-a-way-to-check-if-a-file-is-in-use
    /// </summary>
    /// <param name="fn"></param>
    /// <returns></returns>
    public static bool FileIsLocked(string fn)
    {
        try
        {
            // Opening for read fails when another process holds the file open without sharing read
            // access, or when the file is missing; either way this returns true.
            using (FileStream fs = new FileStream(fn, FileMode.Open, FileAccess.Read)) { }
            return false;
        }
        catch
        {
            System.Diagnostics.Trace.WriteLine("File " + fn + " is locked!");
            return true;
        }
    }

    public static Image imgFromFileNoLock(String fnPic)
    // instead of Image.FromFile() will load a locked file on the end of the wait list
    // 2020-03-10 Exception handling changed, for worker thread
    {
        try
        {
            // Waits in 200 ms steps until the file can be opened or disappears; there is no
            // timeout, so a file that stays locked blocks the calling thread.
            while (FileIsLocked(fnPic) && File.Exists(fnPic))
                Thread.Sleep(200);
            if (!File.Exists(fnPic)) return null; // Leonardo.Font??.ttf
            // Reading the bytes into memory first means the returned Image keeps no handle on the
            // file, unlike Image.FromFile.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(fnPic)));
        }
        catch (Exception ex)
        {
            // was System.IO.FileNotFoundException: Datei 'D:\GST\2010\2021-09-30\UK\GS.g01' wurde nicht gefunden.
            // in der Hauptwork Exception wird weiter geloggt
            System.Diagnostics.Trace.WriteLine("!Err Exception in imgFromFileNoLock: " + GST.msgEx(ex));
            // Callers get null both for a missing file and for any read or decode error.
            return null;
        }
    }
}




public class ListViewColumnSorter : System.Collections.IComparer
{
    public int SortColumn;
    public SortOrder SortOrder;
    private System.Collections.CaseInsensitiveComparer objCompare;

    public ListViewColumnSorter()
    {
        SortColumn = 0;
        SortOrder = SortOrder.None;
        objCompare = new System.Collections.CaseInsensitiveComparer();
    }

    public int Compare(object x, object y)
    {

        ListViewItem listviewX, listviewY;

        // Objekte in ListViewItems umwandeln
        listviewX = (ListViewItem)x;
        listviewY = (ListViewItem)y;

        // Die Einträge vergleichen
        switch (SortOrder)
        {
            case SortOrder.Ascending:
                // SortColumn must be a valid sub-item index for every item, or SubItems throws.
                return objCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
            case SortOrder.Descending:
                // Descending order is the negated ascending result, so equal texts still compare
                // as 0.
                return -objCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
            default:
                // With SortOrder.None every pair compares equal.
                return 0;
        }
    }
}
