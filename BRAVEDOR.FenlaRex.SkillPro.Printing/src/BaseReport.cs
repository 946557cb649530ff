using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;

namespace BRAVEDOR.FenlaRex.SkillPro.Printing
{
    /// <summary>
    /// A base class for all reports.
    /// </summary>
    public class BaseReport
    {
        #region Fields

        /// <summary>The default font used for reports.</summary>
        protected Font _normalFont = null;

        /// <summary>
        /// Height in device units of one _normalFont line, rounded to a whole number. It is
        /// recomputed at the start of every PrintPage call and stays 0 until the first page is laid
        /// out.
        /// </summary>
        protected int _normalFontHeight = 0;

        /// <summary>The default font used on report titles.</summary>
        protected Font _titleFont = null;

        protected Font _normalBoldFont = null;

        protected Font _normalItalicFont = null;

        /// <summary>
        /// One-based number of the last logical page passed to OnPrintPage. It counts skipped pages
        /// as well as printed ones.
        /// </summary>
        protected int _currentPrintPage = 0;

        /// <summary>
        /// The report source; aka a SkillProDataSet or a class sub-classed
        /// from the ReportDataBase using the SkillProDataSet as the datasource
        /// mapped to ISkillProReportDataSource.
        /// </summary>
        protected ISkillProReportDataSource _reportDataSource = null;

        /// <summary>
        /// When false, the drawing helpers still measure, check overflow and return heights, but
        /// draw nothing. A skipped page therefore advances layout and section state exactly as a
        /// printed one would.
        /// </summary>
        private bool _isPrintablePage = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor used by designer.
        /// </summary>
        public BaseReport()
        {
            // The fonts are created once per report instance and shared by every page of every
            // print job of that instance.
            _normalFont = new Font("Arial", 10);
            _normalBoldFont = new Font("Arial", 10, FontStyle.Bold);
            _normalItalicFont = new Font("Arial", 10, FontStyle.Italic);

            _titleFont = new Font("Arial", 14, FontStyle.Bold);
        }

        /// <summary>
        /// Constructor for specifying the data source.
        /// </summary>
        /// <param name="reportDataSource">The data source for the report.</param>
        public BaseReport(ISkillProReportDataSource reportDataSource)
            : this()
        {
            _reportDataSource = reportDataSource;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Wire this to PrintDocument.BeginPrint. The counter is reset before OnBeginPrint runs, so
        /// a report instance printed a second time numbers its pages from 1 again and overrides see
        /// a zero page count.
        /// </summary>
        public void BeginPrint(object sender, PrintEventArgs e)
        {
            _currentPrintPage = 0;
            this.OnBeginPrint(sender, e);
        }

        /// <summary>
        /// A print page coordinator which supports seek within a document
        /// to the first printable page (i.e., not discarded). This routine
        /// is responsible for seeing to it that each page is accounted for
        /// even if it is discarded because it is outside of the user
        /// requested page number range.
        /// </summary>
        /// <param name="sender">The paginator requesting the coordination.</param>
        /// <param name="e">The page drawing information.</param>
        public void PrintPage(object sender, PrintPageEventArgs e)
        {
            // Set the height of normal font lines.
            this._normalFontHeight =
                (int)Math.Round(this._normalFont.GetHeight(e.Graphics), 0);

            // Diagnostic output only; the counter shown is the value before this call advances it.
            Trace.WriteLine(
                String.Format("Printing page {0} for range from {1} to {2}",
                    this._currentPrintPage,
                    e.PageSettings.PrinterSettings.FromPage,
                    e.PageSettings.PrinterSettings.ToPage
                )
            );

            // With AllPages set, FromPage and ToPage are ignored and every page is printable.
            bool allPages = (e.PageSettings.PrinterSettings.PrintRange == PrintRange.AllPages);

            // Each pass lays out one logical page. The loop keeps going within a single PrintPage
            // callback while the page falls before FromPage and OnPrintPage reports more pages.
            // This way the pages ahead of the range never reach the printer as blank sheets. For
            // example, with FromPage 3, pages 1 and 2 are laid out invisibly and page 3 is drawn
            // in the same callback. OnPrintPage must set e.HasMorePages for this loop to end.
            do
            {
                // This page might not be printable...
                this._currentPrintPage++;
                // Pages below FromPage are not printable. The upper bound is enforced by the
                // ToPage check below, not by this flag.
                this._isPrintablePage = allPages
                    || (this._currentPrintPage >= e.PageSettings.PrinterSettings.FromPage);

                // But always draw (note that if not printable the _isPrintablePage
                // flag prevents the DrawString and DrawImage routines from drawing
                // to the screen.
                this.OnPrintPage(this._currentPrintPage, e);

                // If we are done in the range (i.e. if "Pages:" was
                // specified in the print dialog...
                if (!allPages
                    && (this._currentPrintPage >= e.PageSettings.PrinterSettings.ToPage)
                )
                {
                    // ...halt printing.
                    e.HasMorePages = false;
                }

                // If we are printing all pages or we are pages within
                // the valid range...
            } while (
                !this._isPrintablePage          // ...do nothing and...
                && e.HasMorePages               // ...keep going.
            );
        }

        /// <summary>
        /// Called at the end of the print spool request.
        /// </summary>
        /// <param name="sender">The paginator requesting spooling shutdown.</param>
        /// <param name="e">Paginator _reportDataSource information.</param>
        public void EndPrint(object sender, PrintEventArgs e)
        {
            // Lets derived reports release or reset state at the end of the job.
            this.OnEndPrint(sender, e);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Override this routine to perform any setup required for printing.  This is called
        /// once at the beginning of the print job.
        /// </summary>
        /// <param name="sender">The paginator requesting spooling shutdown.</param>
        /// <param name="e">Paginator _reportDataSource information.</param>
        protected virtual void OnBeginPrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Override this routine to perform any cleanup required after the print job
        /// is complete.  This is called once at the end of the print job.
        /// </summary>
        /// <param name="sender">The paginator requesting spooling shutdown.</param>
        /// <param name="e">Paginator _reportDataSource information.</param>
        protected virtual void OnEndPrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Override this routine to insert code into the print page coordinator.
        /// This routine delegates drawing the header and also the contents of
        /// the report.  You must override this routine, override OnPrintHeader and
        /// OnPrintContents, or you must use some combination of OnPrintPage, OnPrintHeader
        /// and OnPrintContents.
        /// </summary>
        /// <param name="pageNumToPrint">The current page to print.</param>
        /// <param name="e">The page drawing information.</param>
        protected virtual void OnPrintPage(int pageNumToPrint, PrintPageEventArgs e)
        {
            // e.MarginBounds is the bounding box in which you're allowed to draw. Anything
            // drawn outside of these bounds gets clipped.

            // try to get the header seeded...
            int top = OnPrintHeader(pageNumToPrint, e);

            // ...then print the contents.
            OnPrintContents(pageNumToPrint, top, e);
        }

        /// <summary>
        /// Override this to supply the printing of the header for all reports.
        /// 
        /// In this instance, the "Prepared by" stands alone on the first line of
        /// the header.  Within the remaining lines of the header, the left margin
        /// is aligned with the longer of the two pseudonyms.
        /// </summary>
        /// <param name="pageNumToPrint">The current page to print.</param>
        /// <param name="e">The page drawing information.</param>
        /// <returns>The next printing position y index.</returns>
        protected virtual int OnPrintHeader(int pageNumToPrint, PrintPageEventArgs e)
        {
            // The top of the sheet minus the top margin:
            int yPos = e.MarginBounds.Top;

            // State variable to indicate actions taken on the first printed page...
            bool isFirstPage = (pageNumToPrint == 1);

            // Print the first page header...
            if (isFirstPage)
            {
                // The time stamp is taken when page 1 is laid out, not when the job starts.
                DateTime now = DateTime.Now;

                // "T" is the long time pattern and "D" the long date pattern of the current
                // culture.
                string nowStr = String.Format("{0}, {1}", now.ToString("T"), now.ToString("D"));

                Size size = e.Graphics.MeasureString(nowStr, this._normalFont).ToSize();

                // Far alignment at the right margin makes the text end at the margin.
                this.DrawString(nowStr, yPos, e.MarginBounds.Right, StringAlignment.Far, e);

                DrawString("Prepared by:", yPos, e.MarginBounds.Left, StringAlignment.Near, e);

                // All header values are placed 125 units in from the left margin so they line up
                // under one another.
                DrawString(this._reportDataSource.AnalystName, yPos, e.MarginBounds.Left+125, StringAlignment.Near, e);

                // Advances one and a half lines; with a 16-unit font height that is 24 units.
                yPos += (int)((float)this._normalFontHeight * 1.5f);

                HorizontalLine(yPos, e);
                // Integer division, so a 15-unit font height leaves a 7-unit gap below the rule.
                yPos += this._normalFontHeight/2;

                // Print Data from 2nd and 3rd lines of the header.  Some reports will
                // need to modify their ender.  Example: OAC changes the job title
                // value and label, labeling it as the Occupation Title.
                yPos = OnPrintHeaderLine2(yPos, e);
                // Each line method returns the next y position, so line 3 must be called after
                // line 2.
                yPos = OnPrintHeaderLine3(yPos, e);
            }

            // On pages other than 1 nothing is drawn and MarginBounds.Top is returned, so the
            // contents start at the top margin.
            return yPos;
        }

        /// <summary>
        /// Override this to supply the printing of the 2nd line of the printed header.
        /// If you are reading this, you have made a choice to deviate from this.
        /// Use OnPrintHeader, OnPrintHeaderLine2 and OnPrintHeaderLine3 to assure
        /// a consistency in header formatting.
        /// </summary>
        /// <param name="e">The page drawing information.</param>
        /// <param name="topPosition">The printing position y index.</param>
        /// <returns>The next printing position y index.</returns>
        protected virtual int OnPrintHeaderLine2(int topPosition, PrintPageEventArgs e)
        {
            int yPos = topPosition;

            DrawString(
                "Company Name:",
                yPos, e.MarginBounds.Left,
                StringAlignment.Near,
                e
            );

            DrawString(
                this._reportDataSource.CompanyName,
                yPos, e.MarginBounds.Left+125,
                StringAlignment.Near,
                e
            );

            // Leaves half a line of space between header lines 2 and 3.
            yPos += (int)((float)this._normalFontHeight*1.5f);

            return yPos;
        }

        /// <summary>
        /// Override this to supply the printing of the 3rd line of the printed header.
        /// If you are reading this, you have made a choice to deviate from this.
        /// Use OnPrintHeader, OnPrintHeaderLine2 and OnPrintHeaderLine3 to assure
        /// a consistency in header formatting.
        /// </summary>
        /// <param name="e">The page drawing information.</param>
        /// <param name="topPosition">The printing position y index.</param>
        /// <returns>The next printing position y index.</returns>
        protected virtual int OnPrintHeaderLine3(int topPosition, PrintPageEventArgs e)
        {
            int yPos = topPosition;

            DrawString(
                "Local Job Title:",
                yPos, e.MarginBounds.Left,
                StringAlignment.Near,
                e
            );

            DrawString(
                this._reportDataSource.LocalJobTitle,
                yPos,
                e.MarginBounds.Left+125,
                StringAlignment.Near,
                e
            );

            // Leaves two full lines between the header and the report contents.
            yPos += (this._normalFontHeight*2);

            return yPos;
        }

        /// <summary>
        /// Override this routine to supply the printing of the body/contents of
        /// a report.
        ///
        /// It is assumed that before this is called that the screen contents have
        /// been committed to required flags.
        /// 
        /// The drawn string must be tested for the validity of printing
        /// on the first/next pages and the printing of the string on the
        /// screen or printer device.
        /// </summary>
        /// <param name="pageNumToPrint">The current page to print.</param>
        /// <param name="e">The page drawing information.</param>
        /// <param name="topPosition">The printing position y index.</param>
        /// <returns>The next printing position y index.</returns>
        protected virtual int OnPrintContents(int pageNumToPrint, int topPosition, PrintPageEventArgs e)
        {
            int top = topPosition;

            // Placeholder text shown by any report that does not override this method.
            DrawString(
                "{report contents are not defined}",
                top, e.MarginBounds.Left,
                StringAlignment.Near,
                e
            );

            top += this._normalFontHeight;

            return top;
        }

        /// <summary>
        /// Override this routine to perform printing of a report title and page number.
        /// </summary>
        /// <param name="pageNum">The current page to print.</param>
        /// <param name="title">The report title.</param>
        /// <param name="subTitle">The report sub-title or notation.</param>
        /// <param name="topPosition">The printing position y index.</param>
        /// <param name="e">The page drawing information.</param>
        /// <returns>The height printed.</returns>
        protected virtual int PrintPageNumberAndTitle(int pageNum, string title, string subTitle, int topPosition, PrintPageEventArgs e)
        {
            int top = topPosition;
            int heightPrinted = 0;

            // Print Title
            Size titleSize = e.Graphics.MeasureString(title, this._titleFont).ToSize();

            // Horizontal centre of the margin area; Center alignment centres the title on this x.
            int left = e.MarginBounds.Left + (e.MarginBounds.Width/2);

            DrawString(
                title, top, left, StringAlignment.Center, this._titleFont, e
            );

            // The title height comes from MeasureString with the title font, not from
            // _normalFontHeight.
            heightPrinted = titleSize.Height;

            // Print Page Number
            if (pageNum > 0)
            {
                // A pageNum of 0 or less suppresses the page number; it is drawn on the same row
                // as the title.
                string pageNumStr = String.Format("Page {0}", pageNum);

                DrawString(
                    pageNumStr, top, e.MarginBounds.Right,
                    StringAlignment.Far, this._titleFont, e
                );
            }

            top += heightPrinted;

            // Print an optional sub-title if one was requested
            if (!String.IsNullOrEmpty(subTitle))
            {
                titleSize = e.Graphics.MeasureString(subTitle, this._normalFont).ToSize();

                DrawString(
                    subTitle, top, left, StringAlignment.Center, e
                );

                heightPrinted += titleSize.Height;
            }

            // Returns the height used, not a y position, so callers add it to their own position.
            // The page number adds nothing because it shares the title row.
            return heightPrinted;
        }

        #region Drawing Helpers

        /// <summary>
        /// Helper to draw rectangles.
        /// </summary>
        /// <param name="penWidth">Size of the pen to draw the rectangle with.</param>
        /// <param name="rect">Bounding rectangle.</param>
        /// <param name="e">Graphics and page setup info.</param>
        protected void DrawRectangle(Rectangle rect, int penWidth, PrintPageEventArgs e)
        {
            // Black outline by default.
            DrawRectangle(rect, penWidth, Brushes.Black, e);
        }

        /// <summary>
        /// Helper to draw rectangles.
        /// </summary>
        /// <param name="penWidth">Size of the pen to draw the rectangle with.</param>
        /// <param name="brush">The brush/color to draw the rectangle with.</param>
        /// <param name="rect">Bounding rectangle.</param>
        /// <param name="e">Graphics and page setup info.</param>
        protected void DrawRectangle(Rectangle rect, int penWidth, Brush brush,
            PrintPageEventArgs e)
        {
            if (_isPrintablePage)
            {
                // A new pen is created and disposed on every call.
                using (Pen pen = new Pen(brush, penWidth))
                {
                    e.Graphics.DrawRectangle(pen, rect);
                }
            }
        }

        /// <summary>
        /// Helper to draw horizontal lines.  This version uses the left
        /// and right margin values.
        /// </summary>
        /// <param name="verticalPos">Y index at which to draw.</param>
        /// <param name="e">Page setup information.</param>
        protected void HorizontalLine(int verticalPos, PrintPageEventArgs e)
        {
            // One-unit black line spanning the full margin width.
            HorizontalLine(verticalPos, e.MarginBounds.Left, e.MarginBounds.Right, 1, e);
        }

        /// <summary>
        /// Helper to draw horizontal lines.
        /// </summary>
        /// <param name="top">Y index at which to draw the line.</param>
        /// <param name="left">The starting x index for the line.</param>
        /// <param name="right">The ending x index for the line.</param>
        /// <param name="penWidth">The width of the pen used to draw the line.</param>
        /// <param name="e">Page setup information.</param>
        protected void HorizontalLine(int top, int left, int right, int penWidth,
            PrintPageEventArgs e)
        {
            if (_isPrintablePage)
            {
                using (Pen pen = new Pen(Brushes.Black, penWidth))
                {
                    e.Graphics.DrawLine(pen, new Point(left, top), new Point(right, top));
                }
            }
        }

        /// <summary>
        /// Helper to print paragraphs.
        /// </summary>
        /// <param name="text">The text to print.</param>
        /// <param name="yPos">The vertical index at which printing begins.</param>
        /// <param name="e">Page setup and drawirng information.</param>
        /// <returns>
        /// The height (in pixels) of the paragraph.
        /// </returns>
        /// <exception cref="PageOverflowException">
        /// Exception thrown when the string will not be printed on the page because
        /// the string will not fit within the bounding box (i.e., the area left
        /// between the top margin and the bottom margin).
        /// </exception>
        protected int DrawParagraph(string text, int yPos, PrintPageEventArgs e)
        {
            // Spans the full width between the left and right margins in the normal font.
            return DrawParagraph(text,
                yPos, e.MarginBounds.Left, e.MarginBounds.Right,
                e
            );
        }

        /// <summary>
        /// Helper to print paragraphs.  The paragraph is printed on a rectangle that
        /// starts at a vertical position and translates from the left to right margins
        /// on the page.
        /// </summary>
        /// <param name="text">The text to print.</param>
        /// <param name="top">The vertical position of the top of the rectangle.</param>
        /// <param name="left">The starting x index for the rectangle.</param>
        /// <param name="right">The ending x index for the rectangle.</param>
        /// <param name="e">Page setup and drawing information.</param>
        /// <returns>
        /// The height (in pixels) of the paragraph.
        /// </returns>
        /// <exception cref="PageOverflowException">
        /// Exception thrown when the string will not be printed on the page because
        /// the string will not fit within the bounding box (i.e., the area left
        /// between the top margin and the bottom margin).
        /// </exception>
        protected int DrawParagraph(string text, int top, int left, int right,
            PrintPageEventArgs e)
        {
            // Normal font, black text.
            return DrawParagraph(text, top, left, right,
                this._normalFont, Brushes.Black,
                e);
        }

        /// <summary>
        /// Helper to print paragraphs.  The paragraph is printed on a rectangle that
        /// starts at a vertical position and translates from the left to right margins
        /// on the page.
        /// </summary>
        /// <param name="text">The text to print.</param>
        /// <param name="top">The vertical position of the top of the rectangle.</param>
        /// <param name="left">The starting x index for the rectangle.</param>
        /// <param name="right">The ending x index for the rectangle.</param>
        /// <param name="font">The font with which to print.</param>
        /// <param name="brush">The color with which to print.</param>
        /// <param name="e">Page setup and drawing information.</param>
        /// <returns>
        /// The height (in pixels) of the paragraph.
        /// </returns>
        /// <exception cref="PageOverflowException">
        /// Exception thrown when the string will not be printed on the page because
        /// the string will not fit within the bounding box (i.e., the area left
        /// between the top margin and the bottom margin).
        /// </exception>
        protected int DrawParagraph(string text, int top, int left, int right,
            Font font, Brush brush, PrintPageEventArgs e
        )
        {
            // determine the size the rectangle needs to be...
            SizeF sizeF = e.Graphics.MeasureString(text, font, (right-left));

            // ...and then fill out the bounding rectangle...
            RectangleF rectF = new RectangleF(new PointF(left, top), sizeF);

            // ...test to see if we are going to be off the page...
            if (
                (top + sizeF.Height) < e.MarginBounds.Bottom    // If this is true...
            )
            {
                // ...draw the string
                using StringFormat format = new StringFormat();
                // Wrapping width is right minus left, so the measured height grows with narrower
                // columns.
                format.Alignment = StringAlignment.Near;

                // The size is measured and the overflow check applied even on skipped pages, so
                // page breaks fall in the same places whether or not a page is drawn.
                if (_isPrintablePage)
                {
                    e.Graphics.DrawString(text, font, brush, rectF, format);
                }

                // The fractional part of the measured height is dropped.
                return (int)sizeF.Height;
            }
            else
            {
                // oops, not enough room to draw the string, throw an exception
                throw new PageOverflowException("Not enough room to draw the paragraph.");
            }
        }

        /// <summary>
        /// Helper to print strings.
        /// </summary>
        /// <param name="text">The text to be printed.</param>
        /// <param name="yPos">The vertical index at which printing begins.</param>
        /// <param name="xPos">The horizontal index at which printing begins.</param>
        /// <param name="alignment">The alignment for printing; i.e., near,
        /// center, or far.</param>
        /// <param name="e">Page setup and drawing information.</param>
        /// <returns>
        /// The height (in pixels) of the line.
        /// </returns>
        /// <exception cref="PageOverflowException">
        /// Exception thrown when the string will not be printed on the page because
        /// the string will not fit within the bounding box (i.e., the area left
        /// between the top margin and the bottom margin).
        /// </exception>
        protected int DrawString(string text, int yPos, int xPos,
            StringAlignment alignment, PrintPageEventArgs e
        )
        {
            // Uses the report's normal font.
            return DrawString(text, yPos, xPos, alignment, this._normalFont, e);
        }

        /// <summary>
        /// Helper to print strings.
        /// </summary>
        /// <param name="text">The text to be printed.</param>
        /// <param name="yPos">The vertical index at which printing begins.</param>
        /// <param name="xPos">The horizontal index at which printing begins.</param>
        /// <param name="alignment">The alignment for printing; i.e., near,
        /// center, or far.</param>
        /// <param name="font">The font to print with.</param>
        /// <param name="e">Page setup and drawing information.</param>
        /// <returns>
        /// The height (in pixels) of the line.
        /// </returns>
        /// <exception cref="PageOverflowException">
        /// Exception thrown when the string will not be printed on the page because
        /// the string will not fit within the bounding box (i.e., the area left
        /// between the top margin and the bottom margin).
        /// </exception>
        protected int DrawString(string text, int yPos, int xPos,
            StringAlignment alignment, Font font, PrintPageEventArgs e
        )
        {
            // Black text.
            return DrawString(text, yPos, xPos, alignment, font, Brushes.Black, e);
        }

        /// <summary>
        /// Helper to print strings.
        /// </summary>
        /// <param name="text">The text to be printed.</param>
        /// <param name="yPos">The vertical index at which printing begins.</param>
        /// <param name="xPos">The horizontal index at which printing begins.</param>
        /// <param name="alignment">The alignment for printing; i.e., near,
        /// center, or far.</param>
        /// <param name="font">The font to print with.</param>
        /// <param name="e">Page setup and drawing information.</param>
        /// <param name="brush">The brush/color to print with.</param>
        /// <returns>
        /// The height (in pixels) of the line.
        /// </returns>
        /// <exception cref="PageOverflowException">
        /// Exception thrown when the string will not be printed on the page because
        /// the string will not fit within the bounding box (i.e., the area left
        /// between the top margin and the bottom margin).
        /// </exception>
        protected int DrawString(string text, int yPos, int xPos,
            StringAlignment alignment, Font font, Brush brush, PrintPageEventArgs e
        )
        {
            // Uses the height of the font passed in, which can differ from _normalFontHeight for
            // title or bold fonts.
            int height
                = (int)Math.Round(font.GetHeight(e.Graphics), 0);

            // The comparison is strict, so a line ending exactly at the bottom margin throws.
            // Sections use that exception to detect the end of a page.
            if ((yPos + height) < e.MarginBounds.Bottom)
            {
                using StringFormat format = new StringFormat();
                format.Alignment = alignment;

                // Depending on the alignment, xPos is the left edge (Near), the centre (Center) or
                // the right edge (Far) of the text.
                PointF pointF = new PointF(xPos, yPos);

                if (_isPrintablePage)
                {
                    e.Graphics.DrawString(text, font, brush, pointF, format);
                }

                // Returns one font height regardless of the text, so an empty string still
                // advances the caller one line.
                return height;
            }
            else
            {
                // oops, not enough room to draw the string
                throw new PageOverflowException("Not enough room to draw the string.");
            }
        }
        #endregion

        #endregion
    }
}
