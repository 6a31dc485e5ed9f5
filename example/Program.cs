// Usage: DATABASE INSPECTORATE_ID NAME. Adds NAME as an issue reason for the inspectorate and lists the issue reasons.
using System;
using System.Collections.Generic;
using System.IO;
using IS.GTNExpert.BLL.Certificate.BLL;
using IS.GTNExpert.Core.Data;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.DAL.Common;
using Microsoft.Data.Sqlite;

// The existence check has to come before Open, because opening a SQLite connection to a missing
// file creates it, and then the schema would never be applied.
bool isNew = !File.Exists(args[0]);
using SqliteConnection db = new SqliteConnection("Data Source=" + args[0]);
db.Open();
if (isNew)
{
	SqliteCommand cmd = db.CreateCommand();
	// Runs only for a new file; the seeded inspectorate with code 0 is the main one for the rights
	// checks, and the other has code 5.
	cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")) + "insert into Inspectorate values (1, 0, 'Main'), (2, 5, 'Other');";
	cmd.ExecuteNonQuery();
}
// BaseBLL matches rights by entity class name, so this string must equal the class name
// ReasonIssued.
List<UserRights> rights = new List<UserRights> { new UserRights { ObjectName = "ReasonIssued", CanRead = true, CanChange = true } };
// args[1] is the current inspectorate's Id, and the rights check loads that Inspectorate row.
ReasonIssueCertificateBLL bll = new ReasonIssueCertificateBLL(rights, new UnitOfWorkBase(db, long.Parse(args[1])));
try
{
	// The new item has Id 0, so Save inserts it and sets its Id.
	bll.Save(new ReasonIssued { Name = args[2] });
}
catch (UnauthorizedAccessException e)
{
	Console.Error.WriteLine(e.Message);
	return 1;
}
foreach (ReasonIssued reason in bll.GetAll())
	Console.WriteLine(reason.Id + " " + reason.Name);
return 0;
