/*
 * Keeps key=value settings from a UTF-8 text file in memory and writes them back while keeping the
 * file's layout. The constructor loads the file once if it exists. Reads, sets and removes only
 * touch the in-memory table. Flush then merges that table with the current file contents, rewrites
 * the file, clears the table and reloads it from what was written.
 */
using System;
using System.IO;
using System.Text;
using Selvirio.Common;

namespace Selvirio.Business
{
    public class IniFile
    {
        private readonly string iniFilePath;
        /// <summary>
        /// Holds every loaded or set value by its trimmed key; a later line with the same key
        /// overwrites an earlier one.
        /// </summary>
        private readonly IgnoreCaseHashtable settingItems = new IgnoreCaseHashtable();

        public IniFile(string iniFilePath)
        {
            this.iniFilePath = iniFilePath;
            // A missing file is not an error here and the table simply starts empty, but Flush
            // needs the file to exist because it opens it with FileMode.Open.
            if (File.Exists(iniFilePath) == false) return;
            Refresh();
        }

        private void Refresh()
        {
            using (
                var stream = File.Open(iniFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    while (streamReader.EndOfStream == false)
                    {
                        var line = streamReader.ReadLine();
                        // Blank lines and lines whose first character is '#' are skipped; a '#'
                        // after leading spaces does not make the line a comment.
                        if (String.IsNullOrEmpty(line) == false && line.StartsWith("#") == false)
                        {
                            // The line is split at the first "=" only, so everything after it is
                            // kept as the value. For example "a==b=c" gives key "a" and value
                            // "=b=c", and "a=" gives an empty value.
                            var arr = line.Split(new[] {'='}, 2);
                            settingItems[arr[0].Trim()] = arr.Length == 1 ? "" : arr[1].Trim();
                        }
                    }
                    streamReader.Close();
                }
            }
        }

        public void RemovePropery(string property)
        {
            if (settingItems.ContainsKey(property))
            {
                settingItems.Remove(property);
            }
        }

        public void SetInteger(string property, int value)
        {
            settingItems[property] = value;
        }

        public void SetString(string property, string value)
        {
            settingItems[property] = value;
        }

        public void Flush()
        {
            StringBuilder sbContent = new StringBuilder();
            // The file is read with FileShare.None, so nothing else can open it while the merged
            // content is built.
            using (
                var stream = File.Open(iniFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    while (streamReader.EndOfStream == false)
                    {
                        var line = streamReader.ReadLine();
                        if (String.IsNullOrEmpty(line))
                        {
                            sbContent.AppendLine();
                        }
                        else if (line.StartsWith("#"))
                        {
                            sbContent.AppendLine(line);
                        }
                        else
                        {
                            var arr = line.Split(new[] {'='}, StringSplitOptions.RemoveEmptyEntries);
                            var propery = arr[0].Trim();
                            // A key present in the file but no longer in the table, for example
                            // after RemovePropery, is kept as a commented line. Example: the file
                            // holds a=1 and b=2; after SetString("a","x") and RemovePropery("b")
                            // the output is a=x and #b=2.
                            if (settingItems.ContainsKey(propery) == false)
                            {
                                sbContent.AppendFormat("#{0}", line);
                                sbContent.AppendLine();
                                continue;
                            }
                            sbContent.AppendFormat("{0}={1}", propery, settingItems[propery]);
                            // Removing the key once it is written means a second line with the
                            // same key is commented out, and only keys not found in the file
                            // remain for the append step below.
                            settingItems.Remove(propery);
                            sbContent.AppendLine();
                        }
                    }
                    // Keys that were set but are not in the file are appended at the end, e.g.
                    // SetInteger("d", 4) adds d=4.
                    foreach (var n in settingItems)
                    {
                        sbContent.AppendFormat("{0}={1}", n.Key, n.Value);
                        sbContent.AppendLine();
                    }
                    settingItems.Clear();
                }
            }
            using (
                var stream = File.Open(iniFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.Write(sbContent.ToString());
                    writer.Flush();
                    writer.Close();
                }
            }

            // Reloading makes the table mirror the file just written, so values stored as integers
            // now come back as strings.
            Refresh();
        }

        public int ReadInteger(string property, int defaultValue = 0)
        {
            var result = ReadString(property);
            return result.ConvertTo<int>(defaultValue);
        }

        public string ReadString(string property, string defaultValue = "")
        {
            if (settingItems.ContainsKey(property) == false) return defaultValue;
            return settingItems[property].ToString();
        }
    }
}
