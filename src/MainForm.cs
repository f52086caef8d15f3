/*
 * Shows a binary file of fixed-length measurement records as a read-only table. The Open menu item
 * runs OpenClick, which passes the chosen path to LoadFile. LoadFile cuts the bytes into
 * Record.BlockLength blocks, decodes each block with Record and adds a row for every non-empty
 * one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Zenvivel
{
    public class MainForm : Form
    {
        /// <summary>
        /// Таблица непустых записей открытого файла.
        /// </summary>
        public DataGridView Grid { get; private set; }

        public MainForm()
        {
            Text = "Записи измерений";

            Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            Grid.ReadOnly = true;
            // Without the placeholder new row, Grid.Rows.Count equals the number of loaded
            // records, which LoadFile logs.
            Grid.AllowUserToAddRows = false;
            // Each header text also serves as the column name, and this order must match the
            // argument order of Grid.Rows.Add in LoadFile.
            foreach (string header in new string[] { "№", "Сеанс", "Частота, Гц", "DU", "Ошибка DU", "Dpp", "Ошибка Dpp", "Команда A", "Измерение", "Rmn" })
            {
                Grid.Columns.Add(header, header);
            }

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("Файл");
            file.DropDownItems.Add(new ToolStripMenuItem("Открыть...", null, OpenClick));
            menu.Items.Add(file);

            // таблица добавляется первой, чтобы меню заняло верх окна
            Controls.Add(Grid);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private void OpenClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Cancelling leaves the current table untouched.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                try
                {
                    LoadFile(dialog.FileName);
                }
                catch (Exception ex)
                {
                    // A failure in reading or decoding is logged and reported to the user instead
                    // of escaping the menu handler.
                    Debug.WriteLine(ex);
                    MessageBox.Show(this, ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Читает файл блоками по Record.BlockLength байт и показывает непустые записи.
        /// </summary>
        public void LoadFile(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            // The grid is cleared before parsing, so if a later block throws, the rows from
            // earlier blocks stay in the table.
            Grid.Rows.Clear();
            for (int offset = 0; offset < data.Length; offset += Record.BlockLength)
            {
                // короткий последний блок передаётся как есть: Record сам сообщит об ошибке
                byte[] block = new byte[Math.Min(Record.BlockLength, data.Length - offset)];
                Array.Copy(data, offset, block, 0, block.Length);
                Record record = new Record(block);
                // Numbers are 1-based positions in the file and are assigned before the empty
                // check, so skipped records leave gaps: the block at offset 2 * BlockLength
                // becomes record 3.
                record.RecordNumber = offset / Record.BlockLength + 1;
                if (Record.IsEmpty(record)) continue;

                Grid.Rows.Add(record.RecordNumber, record.NSession, Record.GetFrequency(record.FrequencyCode), record.DU, record.DUErr,
                    record.Dpp, record.DppErr, record.ComANumber, record.ComMeasNumber, record.Rmn);
            }
            Debug.WriteLine(string.Format("Открыт файл {0}, записей: {1}", fileName, Grid.Rows.Count));
        }
    }
}
