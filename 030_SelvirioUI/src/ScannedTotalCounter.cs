/*
 * Keeps a read-only text box showing how many boxes and barcodes have been scanned. Run subscribes
 * to the buffer's record-change event, and each insert or delete moves the barcode count by one
 * and recounts distinct package ids in the buffer. The counts are not held in fields. Update
 * parses the current numbers back out of the text with a regular expression, so the text must
 * already be in ShowFormat form, set by Initialize or Reset, before any change arrives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Business.Terminals;
using Furious.Common;
using Selvirio.UI.Properties;
using System.Text.RegularExpressions;

namespace Selvirio.UI
{
    public class ScannedTotalCounter : IScannedTotalPanel
    {
        /// <summary>
        /// Column in a buffer row that holds the package id used to count distinct boxes.
        /// </summary>
        private const string packageIdFieldName = "__PackageID__";
        private readonly string ShowFormat = Resources.ScmBillForm_ScannedCountInfo_ShowInfo;

        private ScannedTotalInfo _scannedTotalInfo;

        private Control value;

        public Control Value
        {
            get
            {
                // Created on first access, so CreateShowControl, Initialize, Reset and Update all
                // work on the same box.
                if (value == null) value = new TextBox { ReadOnly = true };
                return value;
            }
        }

        public void Initialize()
        {
            Value.Text = string.Format(ShowFormat, 0, 0);
        }

        public void Run(ScannedTotalInfo scannedTotalInfo)
        {
            _scannedTotalInfo = scannedTotalInfo;
            // From here on, every buffer insert or delete calls OnScannedCountUpdate.
            _scannedTotalInfo.TerminalRecords.OnBufferRecordChanged += OnScannedCountUpdate;
        }

        public void Reset()
        {
            Value.Text = string.Format(ShowFormat, 0, 0);
        }

        public Control CreateShowControl(EditorInfo editInfo)
        {
            return Value;
        }

        public string Title
        {
            get { return Resources.ScmBillForm_InitializeEditorRows_Total; }
        }

        private void OnScannedCountUpdate(object sender, RecordArgs e)
        {
            // Counts distinct package ids among buffer rows that belong to a package, so three
            // rows with the same id count once.
            Func<int> getScannedCountByPackageArmed = delegate
            {
                var localPackage = new List<string>();
                foreach (var row in _scannedTotalInfo.TerminalRecords.BufferRecords)
                    if (ScmBillForm.IsBelongsToPackage(row) && !localPackage.Contains(row[packageIdFieldName].ToString()))
                        localPackage.Add(row[packageIdFieldName].ToString());
                return localPackage.Count;
            };

            switch (e.Action)
            {
                case RecordAction.Insert:
                    // The barcode count moves by one from the shown value, while the box count is
                    // replaced by a full recount, because one insert or delete may or may not
                    // change the number of boxes.
                    Update(1, 1, false);

                    Update(4, getScannedCountByPackageArmed(), true);
                    break;
                case RecordAction.Delete:
                    Update(1, -1, false);

                    Update(4, getScannedCountByPackageArmed(), true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Update the scanned count
        /// </summary>
        /// <param name="barcodeCategory">
        /// Package=4
        /// Barcode=1
        /// </param>
        /// <param name="count"></param>
        /// <param name="isOver"></param>
        public void Update(int barcodeCategory, int count, bool isOver)
        {
            // Matches the box label, digits, any text, then the barcode label and digits, with
            // both labels taken from resources. If the text does not match, the groups are empty
            // and Convert.ToInt32 on an empty string throws FormatException.
            Regex reg = new Regex(string.Format(@"{0}:(?<Package>\d+).+{1}:(?<Barcode>\d+)",
                Resources.ScmBillForm_ScannedCountInfo_Update_Box,
                Resources.ScmBillForm_ScannedCountInfo_Update_Barcode));
            var regMatch = reg.Match(Value.Text);
            switch (barcodeCategory)
            {
                // Category 1 rewrites only the barcode number. For example, with 2 boxes and 5
                // barcodes shown, Update(1, -1, false) gives 2 and 4. With isOver true, count
                // replaces the number instead.
                case 1:
                    (Value as TextBox).Text = string.Format(ShowFormat, regMatch.Groups["Package"].Value, isOver ? count : Convert.ToInt32(regMatch.Groups["Barcode"].Value) + count);
                    break;
                // Category 4 does the same for the box number and copies the barcode digits
                // through unchanged as text.
                case 4:
                    (Value as TextBox).Text = string.Format(ShowFormat, isOver ? count : Convert.ToInt32(regMatch.Groups["Package"].Value) + count, regMatch.Groups["Barcode"].Value);
                    break;
            }
        }
    }
}
