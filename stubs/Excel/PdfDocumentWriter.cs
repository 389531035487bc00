// Stand-in for the PDF renderer: writes a simple PDF of a workbook's cell texts, read with NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DevInfo.UC.DI_UCExcelControl;
using NPOI.SS.UserModel;

namespace PdfRenderer
{
    public static class PdfDocumentWriter
    {
        private const int LinesPerPage = 50;
        private const int CharactersPerLine = 95;

        /// <summary>
        /// One or more A4 pages per sheet: the sheet name as a heading, then each non-empty row's
        /// cell texts.
        /// </summary>
        public static void WriteWorkbook(string workbookPath, string pdfPath)
        {
            IWorkbook workbook = SheetText.OpenWorkbook(workbookPath);
            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            List<string> pages = new List<string>();

            for (int s = 0; s < workbook.NumberOfSheets; s++)
            {
                ISheet sheet = workbook.GetSheetAt(s);
                List<string> lines = new List<string>();
                foreach (IRow row in sheet)
                {
                    List<string> texts = new List<string>();
                    foreach (ICell cell in row)
                    {
                        string text = SheetText.CellText(cell, formatter, evaluator).Trim();
                        if (text.Length > 0)
                        {
                            texts.Add(text);
                        }
                    }
                    string line = string.Join("    ", texts.ToArray());
                    while (line.Length > CharactersPerLine)
                    {
                        lines.Add(line.Substring(0, CharactersPerLine));
                        line = "  " + line.Substring(CharactersPerLine);
                    }
                    if (line.Trim().Length > 0)
                    {
                        lines.Add(line);
                    }
                }

                int first = 0;
                do
                {
                    StringBuilder content = new StringBuilder();
                    content.Append("BT /F2 14 Tf 50 800 Td (" + Escape(sheet.SheetName) + ") Tj ET\n");
                    content.Append("BT /F1 10 Tf 14 TL 50 775 Td\n");
                    for (int i = first; i < lines.Count && i < first + LinesPerPage; i++)
                    {
                        content.Append("(" + Escape(lines[i]) + ") Tj T*\n");
                    }
                    content.Append("ET\n");
                    pages.Add(content.ToString());
                    first += LinesPerPage;
                }
                while (first < lines.Count);
            }
            workbook.Close();
            if (pages.Count == 0)
            {
                pages.Add(string.Empty);
            }

            // Objects: 1 catalog, 2 page tree, 3 and 4 fonts, then a page and its content per page.
            List<string> objects = new List<string>();
            StringBuilder kids = new StringBuilder();
            for (int p = 0; p < pages.Count; p++)
            {
                kids.Append((5 + 2 * p) + " 0 R ");
            }
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids.ToString().Trim() + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < pages.Count; p++)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (6 + 2 * p) + " 0 R >>");
                objects.Add("<< /Length " + pages[p].Length + " >>\nstream\n" + pages[p] + "endstream");
            }

            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");

            // One byte per character, so the offsets above are byte offsets.
            byte[] bytes = new byte[pdf.Length];
            for (int i = 0; i < pdf.Length; i++)
            {
                bytes[i] = pdf[i] < 256 ? (byte)pdf[i] : (byte)'?';
            }
            File.WriteAllBytes(pdfPath, bytes);
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ").Replace("\t", "    ");
        }
    }
}
