/*
 * Static helpers for a WPF app that uses Entity Framework 6 with SQL Server. SaveDatabase calls
 * SaveDatabaseAndGetMessages, which validates the changes and then saves them. On an optimistic
 * concurrency conflict it asks the user, property by property, in a modal dialog and then retries
 * once. Other database errors become readable text through descriptions stored as SQL Server
 * extended properties on constraints and indexes. The remaining members convert between
 * Persian-calendar and Gregorian dates and between Persian and Latin digits, copy objects by
 * reflection, drive Telerik grids and reports, and cache a per-company customer id in a static
 * field.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Salary;
using Salary.Pages;
using Salary.Pages.Database;
using Salary.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Net.Mime;
using System.Reflection;
using System.Security.Policy;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Data.Entity.Validation;
using Salary.Classes.Database;

namespace Salary.Classes
{
    public static class DatabaseOperator
    {
        public const int MiscellaneousCustomerNo = 1;
        /// <summary>
        /// Backing cache for MiscellaneousCustomerId. Zero means not yet loaded, so the database is
        /// queried again on every read until it returns a non-null id.
        /// </summary>
        private static int miscellaneousCustomer;

        /// <summary>
        /// Static, so a value set by one caller is what the next reader sees; nothing in this class
        /// clears it.
        /// </summary>
        public static object NavigationParameter { get; set; }

        public static string SMSKey { get; set; }
        /// <summary>
        /// With the defaults this shows a single OK button with an error image, while the
        /// default-button argument stays Yes. Text is right-aligned, and the box is activated when
        /// shown.
        /// </summary>
        public static MessageBoxResult ShowMessage(string title, string message,
            MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage image = MessageBoxImage.Error,
            MessageBoxResult defualtButton = MessageBoxResult.Yes)
        {
            return ThemedMessageBox.Show(title, message, button, defualtButton, new ThemedMessageBoxParameters(image, false)
            {
                ShowActivated = true,
                Options = MessageBoxOptions.RightAlign
            });
        }
        /// <summary>
        /// Returns only the success flag, because the user has already been told about any failure.
        /// On failure, each message from SaveDatabaseAndGetMessages goes on its own line, followed
        /// by each entity's validation messages, with a dashed line after each entity's group, all
        /// in one alert.
        /// </summary>
        public static async Task<bool> SaveDatabase(DbContext db)
        {
            StringBuilder message = new StringBuilder();
            var t = await SaveDatabaseAndGetMessages(db);
            if (!t.Success)
            {
                foreach (var str in t.Messages)
                {
                    message.AppendLine(str);
                }
                if (t.ValidationErrors != null)
                {
                    foreach (var valResult in t.ValidationErrors)
                    {
                        foreach (var error in valResult.ValidationErrors)
                        {
                            message.AppendLine(error.ErrorMessage);
                        }
                        message.AppendLine("---------------------");
                    }
                }
            }

            // A successful save shows nothing.
            if (!t.Success)
            {
                Alert.Show(message.ToString(), "ذخیره\u200cسازی پایگاه\u200cداده");
            }
            return t.Success;
        }
        /// <summary>
        /// Success starts true and Messages starts as an empty list, so callers can always
        /// enumerate it. ValidationErrors is set only when validation fails, and then the database
        /// is not touched.
        /// </summary>
        public static async Task<DatabaseError> SaveDatabaseAndGetMessages(DbContext db)
        {
            var ret = new DatabaseError
            {
                Success = true,
                Messages = new List<string>()
            };

            try
            {
                // بررسی خطاهای اعتبارسنجی
                var errors = db.GetValidationErrors();
                // Validating before saving lets rule violations be reported entity by entity
                // instead of surfacing as a failed SaveChanges.
                if (errors.Any())
                {
                    ret.Success = false;
                    ret.ValidationErrors = errors;
                    return ret;
                }


                await db.SaveChangesAsync();
                return ret;
            }
            catch (DbUpdateConcurrencyException e)
            {
                // Conflicting entries are resolved one at a time. The first entry whose row was
                // deleted, or whose dialog the user does not accept, ends the whole save with the
                // "changed by someone else" message, even if earlier entries were already
                // rewritten.
                foreach (DbEntityEntry entry in e.Entries)
                {
                    bool handled = await HandleConcurrencyAsync(db, entry);
                    if (!handled)
                    {
                        ret.Success = false;
                        ret.Messages.Add("مقادیر توسط شخص دیگری تغییر کرده است.");
                        return ret;
                    }
                }
                
                // The values the user picked in the dialog may break validation rules, so
                // validation runs again before the retry.
                var errors = db.GetValidationErrors();
                if (errors.Any())
                {
                    ret.Success = false;
                    ret.ValidationErrors = errors;
                    return ret;
                }

                // A second conflict or a database error on this retry is reported as a failure
                // message.
                try
                {
                    // This is the only retry.
                    await db.SaveChangesAsync();
                    ret.Success = true;
                }
                catch (Exception ex)
                {
                    // Takes the deepest message up to two InnerException levels down, because the
                    // server's own error text is usually nested inside the wrappers.
                    string retryMessage = ex.InnerException?.InnerException?.Message ??
                                          ex.InnerException?.Message ??
                                          ex.Message;
                    ret.Messages.AddRange(await TranslateSqlServerMessage(db, retryMessage));
                    ret.Success = false;
                }
            }
            catch (Exception e)
            {
                // بررسی خطاهای اعتبارسنجی
                var errors = db.GetValidationErrors();
                // Validation errors take priority over the exception text whenever both are
                // present.
                if (errors.Any())
                {
                    ret.Success = false;
                    ret.ValidationErrors = errors;
                    return ret;
                }
                string message = e.InnerException?.InnerException?.Message ??
                                 e.InnerException?.Message ??
                                 e.Message;

                // TranslateSqlServerMessage can return no lines. In that case Success is false
                // with an empty Messages list, and SaveDatabase shows an alert with no text.
                ret.Messages.AddRange(await TranslateSqlServerMessage(db, message));
                ret.Success = false;
            }

            return ret;
        }

        // ------------------------
        // كمک متد
        // ------------------------
        private static async Task<bool> HandleConcurrencyAsync(DbContext db, DbEntityEntry entry)
        {
            // Reads the row again, compares it with the client's current values, and builds one
            // ConcurrencyField per differing property. The user picks a value for each in a modal
            // dialog, and the entry is then rewritten so that the retry is checked against the row
            // as it is now. Returns false when the row no longer exists or the dialog is not
            // accepted.
            object entity = entry.Entity;
            Type entityType = entity.GetType();
            var currentValues = entry.CurrentValues;
            var databaseValues = await entry.GetDatabaseValuesAsync();
            // Null database values mean the row is gone. The entry is detached so a later save
            // does not try to update it, and false makes the caller abort.
            if (databaseValues == null)
            {
                // ﺣﺬف ﺷﺪﻩ
                entry.State = EntityState.Detached;
                return false;
            }

            var conflicts = new List<ConcurrencyField>();
            foreach (var propName in currentValues.PropertyNames)
            {
                // RowVersion is never offered as a choice. It is carried over only through
                // OriginalValues below.
                if (propName.Equals("RowVersion", StringComparison.OrdinalIgnoreCase))
                    continue;
                var user = currentValues[propName];
                var dbVal = databaseValues[propName];
                // object.Equals compares boxed values by value, but byte arrays are compared by
                // reference. So two separate byte[] values always count as a conflict, even with
                // identical content.
                if (!Equals(user, dbVal))
                {
                    string displayName = ConcurrencyField.GetDisplayName(entityType, propName);

                    object userDisplayValue = ConcurrencyField.GetDisplayValue(db, entity, entityType, propName, user);
                    object dbDisplayValue = ConcurrencyField.GetDisplayValue(db, entity, entityType, propName, dbVal);

                    string dbFileExtension = string.Empty;
                    string fileExtension = string.Empty;
                    // Binary content cannot be shown as text, so fixed labels replace it. The file
                    // extensions read from each side of the entity go to the dialog instead.
                    if (user is byte[] || dbVal is byte[])
                    {
                        userDisplayValue = "فایل کاربر";
                        dbDisplayValue = "فایل پایگاه\u200cداده";

                        dbFileExtension = ConcurrencyField.GetExtension(entityType, propName, databaseValues);
                        fileExtension = ConcurrencyField.GetExtension(entityType, propName, currentValues);
                    }

                    // ResultValue starts as the user's own value, so accepting the dialog without
                    // changes keeps the user's edits.
                    conflicts.Add(new ConcurrencyField
                    {
                        PropertyName = propName,
                        DisplayName = displayName,
                        UserValue = user,
                        UserDisplayValue = userDisplayValue,
                        UserFileExtension = fileExtension,
                        DatabaseValue = dbVal,
                        DatabaseDisplayValue = dbDisplayValue,
                        DatabaseFileExtension = dbFileExtension,
                        ResultValue = user, // پیش‌فرض: انتخاب کاربر
                        Choices = new List<ConcurrencyChoice>
                    {
                        new ConcurrencyChoice { Source = "کاربر", Value = user, Display = userDisplayValue },
                        new ConcurrencyChoice { Source = "پایگاه\u200cداده", Value = dbVal, Display = dbDisplayValue },
                    }
                    });
                }
            }

            // When nothing but RowVersion differs, the method returns true and leaves the entry as
            // it is.
            if (conflicts.Count == 0)
                return true;

            var dlg = new Pages.ConcurrencyDialog(conflicts);
            // ShowDialog blocks until the window closes. Only an explicit true continues; false
            // and null both abort.
            dlg.ShowDialog();
            bool? result = dlg.DialogResult;
            if (result != true)
            {
                return false;
            }

            foreach (var item in conflicts)
            {
                // ResultValue holds whatever the dialog left selected for each conflict.
                entry.CurrentValues[item.PropertyName] = item.ResultValue;
            }
            // Loading the database values as the originals makes the retried UPDATE's concurrency
            // check match the current row. Setting the state to Modified marks every property as
            // changed, so all of them are written.
            entry.OriginalValues.SetValues(databaseValues);
            entry.State = EntityState.Modified;

            return true;
        }
        /// <summary>
        /// Turns a SQL Server error message into user-facing lines. A timeout gets a fixed
        /// sentence. For CHECK, UNIQUE/duplicate and FOREIGN KEY errors, a name is cut out of the
        /// message and its description is read from sys.extended_properties. Several branches can
        /// match, and each adds its own line. Any exception is swallowed, and the lines gathered
        /// before it are returned.
        /// </summary>
        private static async Task<List<string>> TranslateSqlServerMessage(DbContext db, string message)
        {
            List<string> ret = new List<string>();
            try
            {
                if (message.Contains("Execution Timeout Expired"))
                {
                    ret.Add("زمان انتظار برای اجرای عملیات پایگاه داده به پایان رسید. لطفاً مجدداً تلاش کنید.");
                }
                if (message.Contains("CHECK constraint"))
                {
                    // The first double-quoted token is taken as the constraint name: a message
                    // containing constraint "CK_Amount" gives CK_Amount.
                    Regex re = new Regex("\\\"(.+?)\\\"");

                    Match m = re.Match(message);
                    if (m.Success)
                    {
                        var constraintName = m.Groups[1].Value;
                        // FirstOrDefaultAsync yields null when the constraint has no description,
                        // and then nothing is added.
                        var description = await db.Database.SqlQuery<string>(@"SELECT CAST(t2.value AS nvarchar(500))
                   FROM sys.check_constraints t1
                   INNER JOIN sys.extended_properties t2
                        ON t1.object_id = t2.major_id
                   WHERE t1.name = @name", new SqlParameter("@name", constraintName)).FirstOrDefaultAsync();
                        if (!string.IsNullOrEmpty(description))
                        {
                            ret.Add(description);
                        }
                    }
                }
                if (message.Contains("UNIQUE") || message.Contains("duplicate"))
                {
                    // The single-quoted token after "index" or "constraint" is taken as the index or
                    // constraint name; both unique indexes and unique constraints are searched for a description.
                    Regex re = new Regex("(?:index|constraint) '([^']+)'", RegexOptions.IgnoreCase);

                    // Example: "Cannot insert duplicate key row in object 'dbo.T' with unique
                    // index 'IX_Code'" matches index 'IX_Code', so indexName is IX_Code.
                    Match m = re.Match(message);
                    if (m.Success)
                    {
                        var indexName = m.Groups[1].Value;
                        // Index descriptions are matched through index_id = minor_id, and
                        // unique-constraint descriptions on the object alone. Names are compared
                        // without any table filter, so the first row carrying that name supplies
                        // the text.
                        var description = await db.Database.SqlQuery<string>(@"WITH INDEX_LIST AS
                (
                    SELECT I.name,
                           CAST(P.value AS nvarchar(MAX)) AS description
                    FROM sys.indexes I
                    JOIN sys.extended_properties P
                         ON I.object_id = P.major_id
                         AND I.index_id = P.minor_id

                    UNION ALL

                    SELECT O.name,
                           CAST(P.value AS nvarchar(MAX))
                    FROM sys.objects O
                    JOIN sys.extended_properties P
                         ON O.object_id = P.major_id
                    WHERE O.type_desc = 'UNIQUE_CONSTRAINT'
                )
                SELECT description
                FROM INDEX_LIST
                WHERE name = @name", new SqlParameter("@name", indexName)).FirstOrDefaultAsync();
                        if (!string.IsNullOrEmpty(description))
                        {
                            ret.Add(description);
                        }
                    }
                }
                // If the message also contains "UNIQUE" or "duplicate", a quoted name is
                // looked up here too.
                if (message.Contains("FOREIGN KEY"))
                {
                    // Uses the same first-double-quoted-token rule as the CHECK branch.
                    Regex re = new Regex("\\\"(.+?)\\\"");

                    Match m = re.Match(message);
                    if (m.Success)
                    {
                        var fkName = m.Groups[1].Value;
                        var description = await db.Database.SqlQuery<string>(@"SELECT CAST(P.value AS nvarchar(MAX))
                   FROM sys.foreign_keys F
                   JOIN sys.extended_properties P
                        ON F.object_id = P.major_id
                   WHERE F.name = @name", new SqlParameter("@name", fkName)).FirstOrDefaultAsync();
                        if (!string.IsNullOrEmpty(description))
                        {
                            ret.Add(description);
                        }
                    }
                }
            }
            catch
            {
            }

            return ret;
        }
        /// <summary>
        /// With no error list only the generic connection message is shown. Otherwise a dashed line
        /// follows it, then each error on its own line, in an alert with an empty title and the
        /// optional owner.
        /// </summary>
        public static void ConnectError(IEnumerable<string> errors = null, ContentControl owner = null)
        {
            string message = errors == null ? "خطا در ارتباط با پایگاه داده" :
                $"خطا در ارتباط با پایگاه داده{Environment.NewLine}--------------------{Environment.NewLine}{string.Join(Environment.NewLine, errors)}";
            Alert.Show(message, "", owner);
        }
        /// <summary>
        /// Year and month are Persian-calendar values. The range runs from midnight on day 1 to
        /// 23:59:59 on the last day, so later fractions of that final second fall outside it. For
        /// month 1, GetDaysInMonth gives 31, so endDate is day 31 at 23:59:59 and 31 is returned.
        /// </summary>
        public static int GetStartEndDate(int year, int month, out DateTime startDate, out DateTime endDate)
        {
            var pcalender = new PersianCalendar();
            int noDays = pcalender.GetDaysInMonth(year, month);
            startDate = new DateTime(year, month, 1, pcalender);
            endDate = new DateTime(year, month, noDays, 23, 59, 59, pcalender);
            return noDays;
        }
        public static int GetNoDaysInMonth(int year, int month)
        {
            var pcalender = new PersianCalendar();
            return pcalender.GetDaysInMonth(year, month);
        }
        /// <summary>
        /// Expects year/month/day in the Persian calendar. Anything other than exactly three
        /// slash-separated parts throws, and each part must parse with int.Parse, so strings with
        /// Persian digits need ConvertNumbersToEnglish first.
        /// </summary>
        public static DateTime ConvertPersianDateToGregorian(string pDate)
        {
            PersianCalendar pc = new PersianCalendar();
            var spl = pDate.Split('/');
            if (spl.Length != 3)
            {
                throw new Exception("Invalid date format");
            }
            return new DateTime(int.Parse(spl[0]), int.Parse(spl[1]), int.Parse(spl[2]), pc);
        }
        public static string Date2Persian(DateTime date)
        {
            // The fa-IR culture formats through the Persian calendar, so the Gregorian DateTime
            // comes out as a Persian year/month/day.
            return date.ToString("yyyy/MM/dd", new CultureInfo("fa-IR"));
        }

        public static string Date2PersianReverse(DateTime date)
        {
            // Same calendar as Date2Persian, with day first.
            return date.ToString("dd/MM/yyyy", new CultureInfo("fa-IR"));
        }
        public static string ConvertNumbersToPersian(double d, string format)
        {
            // d is formatted with the current culture before digits are swapped. A comma decimal
            // separator would therefore stay a comma, because only '.' is mapped.
            return ConvertNumbersToPersian(d.ToString(format));
        }

        public static string ConvertNumbersToPersian(string str)
        {
            if (str == null)
                return null;
            // Replacement is character by character: "12.5" becomes "۱۲٫۵", and
            // ConvertNumbersToEnglish reverses it exactly.
            return str.Replace("0", "۰").Replace("1", "۱").Replace("2", "۲")
                .Replace("3", "۳").Replace("4", "۴").Replace("5", "۵")
                .Replace("6", "۶").Replace("7", "۷").Replace("8", "۸")
                .Replace("9", "۹").Replace('.', '٫');
        }
        public static string ConvertNumbersToEnglish(string str)
        {
            if (str == null)
                return null;
            return str.Replace("۰", "0").Replace("۱", "1").Replace("۲", "2")
               .Replace("۳", "3").Replace("۴", "4").Replace("۵", "5")
               .Replace("۶", "6").Replace("۷", "7").Replace("۸", "8")
               .Replace("۹", "9").Replace('٫', '.');
        }
        public static string ConvertArabicLettersToPersian(string str)
        {
            if (str == null)
                return null;
            // Only Arabic yeh is mapped to Persian yeh; every other character passes through
            // unchanged.
            return str.Replace("ي", "ی");
        }
        /// <summary>
        /// Copies writable public properties from source onto destination by reflection. Values
        /// that implement ICollection&lt;&gt; and IList get a new array or list of the same type.
        /// Each item in it is a fresh instance filled by a recursive copy when the item type can be
        /// constructed that way. All other values are assigned by reference, and null source values
        /// are skipped, leaving the destination's value in place.
        /// </summary>
        public static void DeepCopy<T>(this T source, T destination) where T : class
        {
            if (source == null || destination == null) return;
            var properties = source.GetType().GetProperties();
            if (!properties.Any())
            {
                return;
            }
            foreach (var property in properties.Where(x => x.CanWrite))
            {
                var sourceValue = property.GetValue(source, null);
                if (sourceValue != null)
                {
                    Type type = sourceValue.GetType();
                    if (type.GetInterfaces().Any(x =>
                        x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ICollection<>)))
                    {
                        IList target = sourceValue as IList;
                        if (target == null) continue;
                        IList newList = null;
                        // Arrays have a fixed length, so they are created at full size and filled
                        // by index. Other lists are created empty and filled with Add.
                        if (type.BaseType == typeof(Array))
                            newList = Array.CreateInstance(type.GetElementType(), target.Count);
                        else
                            newList = (IList)Activator.CreateInstance(type);
                        if (newList == null) continue;
                        int index = 0;
                        foreach (object newListOld in target)
                        {
                            // An item whose type lacks a usable constructor is placed in the new
                            // list as the same object, and the recursive call then copies it onto
                            // itself.
                            object newListNew = HasDefaultConstructor(newListOld.GetType()) ? Activator.CreateInstance(newListOld.GetType()) : newListOld;
                            DeepCopy(newListOld, newListNew);
                            if (type.BaseType == typeof(Array))
                                newList[index++] = newListNew;
                            else
                                newList.Add(newListNew);
                        }
                        property.SetValue(destination, newList, null);
                    }
                    else
                    {
                        property.SetValue(destination, sourceValue, null);
                    }
                    if (sourceValue.GetType().GetProperties().Any())
                    {
                        PropertyInfo propertyX = source.GetType().GetProperty(property.Name);
                        PropertyInfo propertyY = destination.GetType().GetProperty(property.Name);
                        DeepCopy(propertyX, propertyY);
                    }
                }
            }
        }
        public static void ClearAllFilters(Telerik.Windows.Controls.RadGridView grid)
        {
            foreach (var column in grid.Columns)
            {
                column.ClearFilters();
            }
        }
        /// <summary>
        /// Asks the GetCutomer0Id database function for the current User.CompanyId on the first
        /// successful read. The result is then served from the static cache on every later read.
        /// </summary>
        public static int MiscellaneousCustomerId
        {
            get
            {
                if (miscellaneousCustomer != 0)
                    return miscellaneousCustomer;
                DatabaseEntities db = new DatabaseEntities();
                // Each uncached read creates its own DatabaseEntities context.
                var idd = db.Database.SqlQuery<int?>($"SELECT [dbo].[GetCutomer0Id] ({User.CompanyId})").FirstOrDefault();
                if (idd != null)
                {
                    miscellaneousCustomer = (int)idd;
                }
                return miscellaneousCustomer;
            }
        }
        private static bool HasDefaultConstructor(Type type)
        {
            // Accepts either a parameterless constructor or a public instance constructor whose
            // parameters are all optional.
            return type.GetConstructor(Type.EmptyTypes) != null ||
                    type.GetConstructors(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Any(x => x.GetParameters().All(p => p.IsOptional));
        }
        public static async Task ShowTransfer(int id, Telerik.Reporting.Report report, int noCopies = 0)
        {
            // The shortened link is awaited before the report opens, so the QRCode parameter is
            // set by the time it renders.
            report.ReportParameters["Id"].Value = id;
            var link = await UrlShortener.ShortenTransferLink(id);
            report.ReportParameters["QRCode"].Value = link;
            Pages.Database.Report uiControl;
            // A copy count of 0 is treated as one copy; any other value is passed through as is.
            if (noCopies == 0)
            {
                uiControl = new Pages.Database.Report(report, true, LabelTypes.Address, 1);
            }
            else
            {
                uiControl = new Pages.Database.Report(report, true, LabelTypes.Address, noCopies);
            }
            uiControl.Show();
        }
        public static void AddDataAnnonationClass(Type baseType, Type metaDataType)
        {
            // Makes data annotations declared on metaDataType visible through TypeDescriptor for
            // baseType. It affects TypeDescriptor queries made after the call.
            TypeDescriptor.AddProviderTransparent(
                new AssociatedMetadataTypeTypeDescriptionProvider(baseType, metaDataType), baseType);
        }
        public static void FocusSearchPanel(Telerik.Windows.Controls.RadGridView grid)
        {
            // Searches the grid's visual tree for its search panel and focuses the first TextBox
            // inside it. Nothing happens when no panel is found.
            var search = Telerik.Windows.Controls.ChildrenOfTypeExtensions.ChildrenOfType<Telerik.Windows.Controls.GridView.GridViewSearchPanel>(grid).FirstOrDefault();
            if (search != null)
            {
                var text = Telerik.Windows.Controls.ChildrenOfTypeExtensions.ChildrenOfType<TextBox>(search).FirstOrDefault();
                text?.Focus();
            }
        }
        public static (double TaxCoef, double TollCoef) GetTaxCoef(DateTime date)
        {
            var dt1402 = new DateTime(2024, 3, 19);
            // The comparison uses only the date part, so the cutoff day itself still uses the
            // older coefficients. Later dates get a toll coefficient of 0 and TaxCoef1403, earlier
            // ones TollCoef and TaxCoef from settings.
            var toll = date.Date > dt1402 ? 0 : Settings.Default.TollCoef;
            return (date.Date > dt1402 ?
                Settings.Default.TaxCoef1403
                : Settings.Default.TaxCoef, toll);
        }
    }
}
