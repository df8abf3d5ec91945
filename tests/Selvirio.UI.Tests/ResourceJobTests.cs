/*
 * Reads Selvirio.UI's embedded resources the way the product does. One test drives the modal
 * SearchForm from a WinForms timer: it checks the layout loaded from the form's resources, runs a
 * search, and picks a row. The other test builds a temporary SQLite database from the shipped
 * schema. It then runs SQL strings that it fetches by reflection from the resource classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Furious.Common;
using Furious.Data;
using NUnit.Framework;
using Selvirio.UI.UtilsForm;

namespace Selvirio.UI.Tests
{
    using ColumnInfo = Selvirio.Business.Terminals.ColumnInfo;

    /// <summary>
    /// Selvirio.UI's embedded resources as its code reads them: a screen whose layout comes from its .resx
    /// (ComponentResourceManager), and the SQL of a resource class run against the shipped SQLite schema.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class ResourceJobTests
    {
        /// <summary>
        /// Searches all nested controls. Single throws unless exactly one control has the name, so
        /// a renamed or duplicated control fails the test.
        /// </summary>
        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        [Test, Timeout(60000)]
        public void SearchFormOpensWithItsLayoutAndReturnsTheChosenRow()
        {
            // The list starts out showing only this record, while the handler returns only found,
            // so the chosen row can only come from the search.
            var first = new IgnoreCaseHashtable { { "FNumber", "A01" }, { "FName", "First" } };
            var found = new IgnoreCaseHashtable { { "FNumber", "B02" }, { "FName", "Found" } };
            // Holds the keys the handler receives; it stays null if the search never reaches the
            // handler.
            string[] searched = null;
            var info = new SelectDataInfo
            {
                SearchTitle = "Accounts",
                CanSearchRecords = true,
                ListViewColumns = { new ColumnInfo { ColumnName = "FNumber", ColumnTitle = "Number" }, new ColumnInfo { ColumnName = "FName", ColumnTitle = "Name" } },
                InitializeRecords = { first },
                Handler = (keys, joinText) => { searched = keys; return new List<IgnoreCaseHashtable> { found }; }
            };

            string failure = null;
            // A WinForms timer ticks on the UI thread, so the tick runs inside the dialog's
            // message loop once ShowSearchForm has opened the form.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // Stopped first so the tick body runs only once, even if it takes longer than the
                // interval.
                timer.Stop();
                var form = System.Windows.Forms.Application.OpenForms.OfType<SearchForm>().Single();
                try
                {
                    // Texts, sizes and docking come from SearchForm.resx: every control shows, none overlaps the list.
                    var list = (ListView)Find(form, "lvRecords");
                    var ok = (Button)Find(form, "btnOK");
                    var search = (Button)Find(form, "btnSearch");
                    Assert.That(form.Text, Is.EqualTo("Search"));
                    Assert.That(ok.Text, Is.EqualTo("OK"));
                    Assert.That(Find(form, "lbText").Text, Is.EqualTo("Accounts"));
                    Assert.That(list.Height, Is.GreaterThan(100));
                    Assert.That(Find(form, "plSearch").Bottom, Is.LessThanOrEqualTo(list.Top));
                    Assert.That(Find(form, "panel3").Top, Is.GreaterThanOrEqualTo(list.Bottom));
                    Assert.That(ok.Width > 0 && ok.Height > 0 && search.Width > 0, Is.True);
                    Assert.That(list.Items.Cast<ListViewItem>().Select(i => i.Text), Is.EqualTo(new[] { "A01" }));

                    Find(form, "txtSearch").Text = "B02";
                    search.PerformClick();
                    // After the search the list holds only the handler's row, so item 0 is the
                    // found record.
                    list.Items[0].Selected = true;
                    ok.PerformClick();
                }
                catch (Exception ex)
                {
                    // An exception thrown inside the message loop would not reach NUnit, so its
                    // text is kept and the form closed; ShowSearchForm then returns and the assert
                    // after it reports the failure.
                    failure = ex.ToString();
                    form.Close();
                }
            };
            timer.Start();

            List<IgnoreCaseHashtable> chosen = SearchForm.ShowSearchForm(info);

            Assert.That(failure, Is.Null);
            // The handler got the search box text as its single key.
            Assert.That(searched, Is.EqualTo(new[] { "B02" }));
            Assert.That(chosen, Is.EqualTo(new[] { found }));
        }

        [Test]
        public void ResourceSqlFindsTheUserOfAnAccountAndTheDataVersion()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ui-resources-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // BinaryGUID=False makes SQLite store GUIDs as text, matching the ToString parameters
            // below.
            var db = new SingleDbAccess("Data Source=" + Path.Combine(folder, "Selvirio.db3") + ";BinaryGUID=False;", new DbAccess(new SqliteDbFactory()));
            db.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "Selvirio.sqlite.sql")));
            Guid a01 = Guid.NewGuid(), b02 = Guid.NewGuid(), admin = Guid.NewGuid();
            db.ExecuteNonQuery("Insert Into T_ErpInstance (FRowID, FNumber) Values (@a, 'A01'), (@b, 'B02')",
                new IgnoreCaseHashtable { { "@a", a01.ToString() }, { "@b", b02.ToString() } });
            // Two users share one name in different accounts, so the query must filter by account
            // number. The doubled quote makes the name's apostrophe a real test of parameter
            // passing.
            db.ExecuteNonQuery("Insert Into T_User (FRowID, FInstanceID, FName) Values (@x, @a, 'o''brien'), (@y, @b, 'o''brien'), (@z, @a, 'admin')",
                new IgnoreCaseHashtable { { "@x", Guid.NewGuid().ToString() }, { "@y", admin.ToString() }, { "@z", Guid.NewGuid().ToString() }, { "@a", a01.ToString() }, { "@b", b02.ToString() } });

            // DocumentBase.UserGuid reads this entry and passes the user id and the account number.
            string userSql = Resource("Selvirio.UI.SqlResources", "TemplateFrame_GetUserId");
            Assert.That(db.ExecuteScalar(userSql, "o'brien", "B02"), Is.EqualTo(admin));
            // An unknown account number matches no row, so ExecuteScalar returns null.
            Assert.That(db.ExecuteScalar(userSql, "o'brien", "C03"), Is.Null);

            // DbInfoForm and the parameter screens stamp new rows with this version.
            Assert.That(db.ExecuteScalar(Resource("Selvirio.UI.Properties.SqlResources", "Metadata_SqlVersion")), Is.InstanceOf<Guid>());
        }

        private static string Resource(string className, string name)
        {
            // Passing true makes a wrong class name throw at once. The lookup uses NonPublic
            // because the resource properties are not public.
            Type type = typeof(SearchForm).Assembly.GetType(className, true);
            return (string)type.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }
    }
}
