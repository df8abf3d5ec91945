/*
 * Moves file attachments between local disk and the server in fixed 512 KiB sections through the
 * IAttachmentManager registered as "ServerObj", and binds them to a DevExpress ButtonEdit. The
 * editor's value is one string of the form "name*size*code". Upload and download both depend on
 * that value and on the domain number from the current passport. An upload creates a server file,
 * sends its sections and writes a new value into the editor. A download splits the value, asks for
 * each section by index and appends them to the chosen local file. The display handler turns the
 * same value into "name (size)".
 */
using System;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.UI;
using Selvirio.Common;
using Microsoft.Practices.Unity;

namespace Selvirio.UI
{
    /// <summary>
    /// 文件助手
    /// </summary>
    public static class AttachmentHelper
    {
        /// <summary>
        /// 文件分段大小
        /// </summary>
        private const long SectionSize = 524288L;

        /// <summary>
        /// Read from the global "Passport" entry on every access; the "as" cast yields null when
        /// that entry is missing or of another type.
        /// </summary>
        private static Selvirio.Authentication.Passport CurrPassport
        {
            get { return Global.Instance["Passport"] as Selvirio.Authentication.Passport; }
        }

        /// <summary>
        /// 更新附件文件
        /// </summary>
        /// <param name="domainNum"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static string UpdateAttachment(string domainNum, string filePath)
        {
            // The manager is resolved on every call, not cached.
            var attachment = Global.Instance.Container.Resolve<IAttachmentManager>("ServerObj");

            var file = new FileInfo(filePath);

            // The server file is created first, and the code it returns identifies the file in
            // every following SaveFile call; an empty file still gets a code but no sections are
            // sent.
            string fileCode = attachment.CreateFile(domainNum, Path.GetFileName(filePath), file.Length);

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // 计算需要的段落数
                long countLargNum = file.Length / SectionSize;
                // Ceiling division: a file of 1,200,000 bytes gives 2 full sections plus a
                // remainder of 151,424, so 3 sections; an exact multiple such as 1,048,576 gives
                // just 2.
                if (countLargNum * SectionSize != file.Length)
                {
                    countLargNum++;
                }
                // The total section count is passed to the server with every section.
                int intfileNum = (int)Convert.ChangeType(countLargNum, typeof(int));

                for (int i = 0; i < countLargNum; i++)
                {
                    // srcSize is the byte offset at the end of section i, computed in long
                    // arithmetic because SectionSize is long.
                    long srcSize = (i + 1) * SectionSize;
                    long sctSize = SectionSize;
                    long fileSize = file.Length;

                    // Only the last section can pass the file end. For 1,200,000 bytes, i = 2
                    // gives srcSize 1,572,864, so sctSize = 524,288 - 372,864 = 151,424. For an
                    // exact multiple the last section stays full size.
                    if (srcSize >= fileSize)
                    {
                        sctSize = SectionSize - (srcSize - fileSize);
                    }

                    // The buffer is sized to the section, so the last section sent carries only
                    // the remaining bytes.
                    byte[] buffer = new byte[sctSize];
                    fs.Read(buffer, 0, buffer.Length);
                    attachment.SaveFile(fileCode, intfileNum, i, buffer);
                }

                fs.Close();

                return fileCode;
            }

        }

        /// <summary>
        /// 下载附件
        /// </summary>
        /// <param name="domainNum">账套编码</param>
        /// <param name="fileCode">文件编码</param>
        /// <param name="filePath">本地文件路径</param>
        /// <param name="fileSize">文件大小</param>
        private static void DownloadAttachment(
            string domainNum, string fileCode, string filePath, long fileSize)
        {
            // Sections are fetched by index only; each returned buffer is written whole in order,
            // so the local file is the concatenation of sections 0 to n-1.
            var attachment = Global.Instance.Container.Resolve<IAttachmentManager>("ServerObj");

            // FileMode.Create replaces any existing file at the chosen path.
            using (FileStream fs = new FileStream(filePath,
                FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                // 计算需要的段落数
                long countLargNum = fileSize / SectionSize;
                // Same ceiling division as the upload, driven by the size stored in the editor
                // value rather than by a server query.
                if (countLargNum * SectionSize != fileSize)
                {
                    countLargNum++;
                }
                for (int i = 0; i < countLargNum; i++)
                {
                    byte[] buffer = attachment.DownloadFile(domainNum, fileCode, i);
                    fs.Write(buffer, 0, buffer.Length);
                }
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// 初始化附件控件
        /// </summary>
        /// <param name="attachment"></param>
        /// <remarks>
        /// Its caller's form: the buttons show in display mode; download always, upload and delete
        /// in edit mode when the attachment is not read-only.
        /// </remarks>
        public static void InitAttachmentControl(
            ButtonEdit attachment, bool readOnly, bool editMode, bool displayMode)
        {
            // Download needs only display mode, while upload and delete also need edit mode and a
            // writable attachment, so delete and upload always appear together.
            bool canDownload = displayMode;
            bool canUpload = displayMode && editMode && !readOnly;
            bool canDelete = canUpload;
            // The text itself is never typed; the value changes only through the upload and delete
            // buttons.
            attachment.Properties.ReadOnly = true;

            // Buttons are rebuilt from scratch, so they appear in the order download, delete,
            // upload.
            attachment.Properties.Buttons.Clear();

            if (canDownload)
            {
                attachment.Properties.Buttons.Add(
                    new EditorButton(ButtonPredefines.Glyph));
            }
            if (canDelete)
            {
                attachment.Properties.Buttons.Add(
                    new EditorButton(ButtonPredefines.Delete));
            }
            if (canUpload)
            {
                attachment.Properties.Buttons.Add(
                    new EditorButton(ButtonPredefines.Plus));
            }

            // The handlers are shared static methods and find their editor through the sender.
            attachment.Properties.ButtonClick += Attachement_ButtonClick;
            attachment.CustomDisplayText += Attachement_CustomDisplayText;
            attachment.Properties.AllowFocused = false;
        }

        /// <summary>
        /// 响应附件控件按钮点击事件
        /// </summary>
        private static void Attachement_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only a ButtonEdit sender can be handled; anything else is ignored.
            var attachment = sender as ButtonEdit;
            if (attachment == null)
            {
                return;
            }

            // 下载按钮
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                // A null or empty value means no attachment, so there is nothing to download.
                string value = (attachment.EditValue ?? string.Empty).ToString();
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                string[] valueSplit = value.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
                // Anything other than exactly name, size and code is ignored; empty segments are
                // dropped first, so "a**b" counts as two parts.
                if (valueSplit.Length != 3)
                {
                    return;
                }

                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "All files|*.*";
                // The stored original name is offered as the default save name.
                dialog.FileName = valueSplit[0];
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The arguments are the code from the third part and the byte size from the
                // second, which sets how many sections are requested.
                DownloadAttachment(
                    CurrPassport.Properties.GetString("DomainNumber")
                    , valueSplit[2], dialog.FileName, long.Parse(valueSplit[1]));
                return;
            }

            // 删除按钮
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                string value = (attachment.EditValue ?? string.Empty).ToString();
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                string[] valueSplit = value.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
                if (valueSplit.Length != 3)
                {
                    return;
                }

                if (!LtMessageBox.MessageQuestion("是否确认删除 {0}？", valueSplit[0]))
                {
                    return;
                }
                // Delete only clears the editor's value after confirmation; no call reaches the
                // attachment manager here.
                attachment.EditValue = string.Empty;
                return;
            }

            // 上传
            if (e.Button.Kind == ButtonPredefines.Plus)
            {
                var dialog = new OpenFileDialog();
                dialog.Filter = "All files|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Confirmation is asked only when a value is already present; cancelling keeps the
                // old value and uploads nothing.
                if (attachment.EditValue != null
                    && !string.IsNullOrEmpty(attachment.EditValue.ToString()))
                {
                    if (!LtMessageBox.MessageQuestion("是否覆盖原文件？"))
                    {
                        return;
                    }
                }

                string fileCode = UpdateAttachment(
                    CurrPassport.Properties.GetString("DomainNumber"), dialog.FileName);
                // An empty code from the upload leaves the editor value unchanged.
                if (string.IsNullOrEmpty(fileCode))
                {
                    return;
                }

                // The size is read from disk again here and stored in bytes, so download and
                // display use the local file's length at this moment.
                attachment.EditValue = string.Format(
                    "{0}*{1}*{2}", Path.GetFileName(dialog.FileName),
                    new FileInfo(dialog.FileName).Length, fileCode);
                return;
            }
        }

        /// <summary>
        /// 响应附加控件自定义显示文件事件
        /// </summary>
        private static void Attachement_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // A null value keeps the editor's default text.
            if (e.Value == null)
            {
                return;
            }
            e.DisplayText = GetAttachmentDisplay(e.Value.ToString());
        }

        /// <summary>
        /// 获取附件显示[文件名(文件大小)]
        /// </summary>
        /// <param name="rawString"></param>
        /// <returns></returns>
        public static string GetAttachmentDisplay(string rawString)
        {
            // An empty value displays as blank, and a value without exactly three parts shows the
            // fixed error text instead of throwing.
            if (string.IsNullOrEmpty(rawString))
            {
                return string.Empty;
            }
            string[] rawStringSplit = rawString.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
            if (rawStringSplit.Length != 3)
            {
                return "File Info Error !";
            }
            // The size starts at level 0, which is bytes.
            return string.Format(
                "{0} ({1})", rawStringSplit[0], GetSizeDisplay(0, long.Parse(rawStringSplit[1])));
        }

        /// <summary>
        /// 获取文件大小显示
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string GetSizeDisplay(int level, long size)
        {
            // Each level divides by 1024 with integer division, up to GB. 5,000,000 gives 4,882
            // KB, then 4 MB, shown as "4.00 MB". Exactly 1024 is not greater than 1024, so it
            // stays "1,024.00 B".
            if (size > 1024 && level < 3)
            {
                return GetSizeDisplay(level + 1, size / 1024);
            }

            string[] sizeUnits = new string[] { "B", "KB", "MB", "GB" };

            return string.Format("{0:N2} {1}", size, sizeUnits[level]);
        }
    }
}
