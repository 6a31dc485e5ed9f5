create table Inspectorate (Id integer primary key, Code integer not null, Name text not null);
create table RegionOption (Id integer primary key, Value integer not null);
create table CertificateFinally (Id integer primary key, Name text not null);
create table EducationDocumentType (Id integer primary key, Name text not null);
create table ReasonIssued (Id integer primary key, Name text not null);
create table CertificateSpecialMark (Id integer primary key, Name text not null, inspectorate_Id integer not null references Inspectorate (Id));
create table Person (Id integer primary key, FullName text not null);
create table Certificate (Id integer primary key, Number text not null, person_Id integer not null references Person (Id), inspectorate_Id integer not null references Inspectorate (Id));
create view CertificateWithPersonInfoView as
	select c.Id, i.Code as InspectorateCode, c.Number, p.FullName as PersonName
	from Certificate c join Person p on p.Id = c.person_Id join Inspectorate i on i.Id = c.inspectorate_Id;
