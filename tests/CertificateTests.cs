/*
 * xUnit tests that run the certificate BLLs against a new in-memory SQLite database for each test,
 * built from schema.sql and seeded with a main and a non-main inspectorate. They cover saving,
 * reading, updating, deleting and name order for the plain reference lists, and refused changes
 * from the non-main inspectorate. They also cover the per-inspectorate and centralized
 * special-mark lists, sorting and read rights on the certificate view, and the display settings
 * chosen by region.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IS.GTNExpert.BLL.Certificate.BLL;
using IS.GTNExpert.BLL.Certificate.DisplayFormSettings;
using IS.GTNExpert.Core.Data;
using IS.GTNExpert.Platform.BLL;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.GTNExpert.Platform.DAL.Common;
using Microsoft.Data.Sqlite;
using Xunit;

public class CertificateTests : IDisposable
{
	const long Main = 1, Other = 2;
	/// <summary>
	/// An in-memory database lasts only as long as this connection, and xUnit builds a new instance
	/// for each test, so every test starts from a fresh database.
	/// </summary>
	readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");

	public CertificateTests()
	{
		db.Open();
		Sql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")) + "insert into Inspectorate values (1, 0, 'Main'), (2, 5, 'Other');");
	}

	public void Dispose() => db.Dispose();

	void Sql(string sql)
	{
		SqliteCommand cmd = db.CreateCommand();
		cmd.CommandText = sql;
		cmd.ExecuteNonQuery();
	}

	/// <summary>
	/// CanChange is always true; canRead controls only the read right. objectName must match the
	/// entity class name.
	/// </summary>
	static List<UserRights> Rights(string objectName, bool canRead = true) =>
		new List<UserRights> { new UserRights { ObjectName = objectName, CanRead = canRead, CanChange = true } };

	UnitOfWorkBase Uow(long inspectorateId) => new UnitOfWorkBase(db, inspectorateId);

	static List<string> Names<T>(List<T> items) where T : NamedEntity => items.Select(i => i.Name).ToList();

	static void Crud<T>(AbstractCRUDBLL<T> bll) where T : NamedEntity, new()
	{
		// B is saved before A, so the A, B order asserted next has to come from sorting rather
		// than from insertion order.
		T b = new T { Name = "B" }, a = new T { Name = "A" };
		bll.Save(b);
		bll.Save(a);
		Assert.Equal(new[] { "A", "B" }, Names(bll.GetAll()));
		a.Name = "C";
		// The first Save set a.Id, so this Save updates the row instead of inserting one.
		bll.Save(a);
		Assert.Equal("C", bll.Get(a.Id).Name);
		bll.Delete(b.Id);
		Assert.Equal(new[] { "C" }, Names(bll.GetAll()));
	}

	[Fact]
	public void CertificateFinally_Crud() => Crud(new CertificateFinallyBLL(Rights("CertificateFinally"), Uow(Main)));

	[Fact]
	public void EducationDocumentType_Crud() => Crud(new EducationDocumentTypeBLL(Rights("EducationDocumentType"), Uow(Main)));

	[Fact]
	public void ReasonIssued_Crud() => Crud(new ReasonIssueCertificateBLL(Rights("ReasonIssued"), Uow(Main)));

	[Fact]
	public void ReferenceList_OtherInspectorateReadsButMayNotChange()
	{
		// The row is written directly in SQL, so it exists before the non-main inspectorate reads.
		Sql("insert into ReasonIssued (Name) values ('A')");
		ReasonIssueCertificateBLL bll = new ReasonIssueCertificateBLL(Rights("ReasonIssued"), Uow(Other));
		Assert.Single(bll.GetAll());
		Assert.Throws<UnauthorizedAccessException>(() => bll.Save(new ReasonIssued { Name = "B" }));
	}

	CertificateSpecialMarkBLL Marks(long inspectorateId) => new CertificateSpecialMarkBLL(Rights("CertificateSpecialMark"), Uow(inspectorateId));

	[Fact]
	public void SpecialMarks_OptionOff_EachInspectorateHasItsOwn()
	{
		Marks(Main).Save(new CertificateSpecialMark { Name = "M", inspectorate_Id = Main });
		Marks(Other).Save(new CertificateSpecialMark { Name = "O", inspectorate_Id = Other });
		Assert.Equal(new[] { "M" }, Names(Marks(Main).GetAll()));
		Assert.Equal(new[] { "O" }, Names(Marks(Other).GetAll()));
	}

	[Fact]
	public void SpecialMarks_OptionOn_CentralListChangedOnlyByMain()
	{
		// Enables region option 96, with which the non-main inspectorate is expected to see only
		// the main marks and to have its changes refused.
		Sql("insert into RegionOption values (96, 1)");
		Marks(Main).Save(new CertificateSpecialMark { Name = "M", inspectorate_Id = Main });
		// Written in SQL because the non-main inspectorate may not save under the option; the test
		// expects this mark to stay hidden from it.
		Sql("insert into CertificateSpecialMark (Name, inspectorate_Id) values ('O', 2)");
		Assert.Equal(new[] { "M" }, Names(Marks(Other).GetAll()));
		Assert.Throws<UnauthorizedAccessException>(() => Marks(Other).Save(new CertificateSpecialMark { Name = "X", inspectorate_Id = Other }));
	}

	[Fact]
	public void SpecialMarks_PlainQueryParamRefused()
	{
		// Assert.Throws matches the exact type Exception, so a subclass such as
		// InvalidCastException would fail this test.
		Exception e = Assert.Throws<Exception>(() => Marks(Main).GetAll(new BaseQueryParam()));
		Assert.Contains("CertificateSpecialMarkQueryParam", e.Message);
	}

	[Fact]
	public void Selection_SortedByInspectorateCode_AndRefusedWithoutReadRight()
	{
		Sql("insert into Person values (1, 'Ivanov'), (2, 'Petrov');" +
			"insert into Certificate values (1, 'N1', 1, 2), (2, 'N2', 2, 1);");
		List<CertificateWithPersonInfoView> list = new CertificateSelectionBLL(Rights("CertificateWithPersonInfoView"), Uow(Other)).GetAll();
		// Petrov, with inspectorate code 0, comes before Ivanov, with code 5, so the view is
		// expected to be sorted by inspectorate code ascending.
		Assert.Equal(new[] { "Petrov", "Ivanov" }, list.Select(c => c.PersonName));
		Assert.Equal(new[] { 0, 5 }, list.Select(c => c.InspectorateCode));
		// The same query with CanRead false must be refused.
		Assert.Throws<UnauthorizedAccessException>(() => new CertificateSelectionBLL(Rights("CertificateWithPersonInfoView", false), Uow(Other)).GetAll());
	}

	[Fact]
	public void DisplayFormSettings_Region77HasItsOwn()
	{
		// Region 77 is expected to disable reason input, while region 50 keeps it enabled and
		// prints the final statement.
		Assert.True(CertificateIssueDisplayFormSettingsFactory.GetDisplayFormSettings(77).IsDisableReasonInput);
		DefaultCertificateIssueDisplayFormSettings other = CertificateIssueDisplayFormSettingsFactory.GetDisplayFormSettings(50);
		Assert.False(other.IsDisableReasonInput);
		Assert.True(other.IsPrintFinalStatement);
	}
}
