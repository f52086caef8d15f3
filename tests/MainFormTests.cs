/*
 * Tests LoadFile end to end on temporary files. One file holds two valid records around an erased
 * one, and the test checks the grid rows and the debug log line. The other file's length leaves a
 * short trailing block that must be rejected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Zenvivel.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void LoadFileShowsNonEmptyRecordsAndLogsFile()
        {
            byte[] data = new byte[3 * Record.BlockLength];
            // запись 1: DU = -2e-5, Dpp = -100, счётчики 258 и 772, код частоты 13
            new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, 5, 0x18, 0xFC, 2, 7, 0, 13, 1, 2, 3, 4, 9 }.CopyTo(data, 0);
            // запись 2 стёрта, запись 3: DU = 0.1, код частоты 12
            for (int i = 16; i < 32; i++) data[i] = 0xFF;
            new byte[] { 0x10, 0x27, 0, 0, 0, 0, 0, 0, 1, 0, 12, 0, 0, 0, 0, 0 }.CopyTo(data, 32);
            string fileName = Path.GetTempFileName();
            File.WriteAllBytes(fileName, data);
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            // The listener captures LoadFile's Debug.WriteLine output so the record count in the
            // log can be checked.
            Debug.Listeners.Add(listener);

            MainForm form = new MainForm();
            form.LoadFile(fileName);

            Debug.Listeners.Remove(listener);
            File.Delete(fileName);
            Assert.Equal(2, form.Grid.Rows.Count);
            // Cell values are compared as boxed objects, so types matter: the record number is an
            // int, the command and measurement columns are short and Rmn is a byte.
            Assert.Equal(new object[] { 1, 7, 10000.0, -2e-5, 0.5, -100.0, 0.2, (short)258, (short)772, (byte)9 }, Cells(form.Grid.Rows[0]));
            // The second row carries number 3 because the erased block is skipped but still
            // counted.
            Assert.Equal(new object[] { 3, 1, 5000.0, 0.1, 0.0, 0.0, 0.0, (short)0, (short)0, (byte)0 }, Cells(form.Grid.Rows[1]));
            Assert.Contains(fileName + ", записей: 2", log.ToString());
        }

        [Fact]
        public void LoadFileRejectsShortLastBlock()
        {
            string fileName = Path.GetTempFileName();
            // One full block plus 4 bytes leaves a 4-byte last block, which Record is expected to
            // reject with ArgumentException.
            File.WriteAllBytes(fileName, new byte[Record.BlockLength + 4]);

            MainForm form = new MainForm();

            Assert.Throws<ArgumentException>(() => form.LoadFile(fileName));
            File.Delete(fileName);
        }

        private static object[] Cells(DataGridViewRow row)
        {
            // Collects cell values in column order for comparison.
            return row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray();
        }
    }
}
