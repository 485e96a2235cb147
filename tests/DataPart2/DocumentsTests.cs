/*
 * Exercises IDDatabase's storage of personal documents, their issuing states and document types
 * against the SQL Server fixture. Deleting marks a record as deleted: lists leave it out unless
 * asked to include deleted ones, and lookups still find it. Saving a document needs its issuing
 * state to exist.
 */
using System;
using APS.Tests.Support;
using APS400nAdministrator.Core;
using APS400nAdministrator.Database;
using Xunit;

namespace APS.Tests.DataPart2
{
	public class DocumentsTests : IClassFixture<SqlServerFixture>
	{
		private readonly IDDatabase _db;

		public DocumentsTests(SqlServerFixture fixture)
		{
			// Each test instance opens its own connection.
			_db = new IDDatabase(fixture.ConnectionString, false);
			_db.Open();
		}

		private static PersonalDocument Document(string number, string state)
		{
			// Every document belongs to person 1 and is an 'I' type with fixed MRZ names; only
			// number and state vary.
			return new PersonalDocument() { IdPerson = 1, Number = number, MRZPersonalDocumentType = 'I', MRZPersonalDocumentIssuingState = state, MRZLastName = "NOVAK", MRZFirstName = "JAN" };
		}

		[Fact]
		public void DocumentSavedFoundByNumberAndDeleted()
		{
			PersonalDocument document = Document("AB123456", "CZE");
			// Save fills in document.Id, which the lookup below must match.
			_db.Save(document);
			IDPerson person = new IDPerson();
			person.Id = 1;

			// The lookup gets a fresh object with the same number and state, not the saved one.
			PersonalDocument found = _db.FindPersonalDocument(Document("AB123456", "CZE"));
			Assert.Equal(document.Id, found.Id);
			Assert.Equal("NOVAK", found.MRZLastName);

			_db.Delete(found);
			Assert.DoesNotContain(_db.GetPersonalDocuments(false, person), d => d.Id == document.Id);
			Assert.Contains(_db.GetPersonalDocuments(true, person), d => d.Id == document.Id);
			// A deleted document is still found, so a new scan can restore it.
			Assert.True(_db.FindPersonalDocument(Document("AB123456", "CZE")).Deleted);
		}

		[Fact]
		public void DocumentWithUnknownIssuingStateIsRefused()
		{
			// ZZZ is no known issuing state, so Save throws and nothing is stored.
			Assert.Throws<ArgumentException>(() => _db.Save(Document("XY999", "ZZZ")));
			Assert.Null(_db.FindPersonalDocument(Document("XY999", "ZZZ")));

			_db.Save(new PersonalDocumentIssuingState("SVK", "Slovensko", 0));
			_db.Save(Document("XY999", "SVK"));
			Assert.NotNull(_db.FindPersonalDocument(Document("XY999", "SVK")));
		}

		[Fact]
		public void DeletedTypeIsListedNoMoreAndRestoredBySave()
		{
			_db.Save(new PersonalDocumentType('V', "Vízum", 0));
			// The type is identified by its letter alone; the empty description passed here does
			// not matter.
			_db.Delete(new PersonalDocumentType('V', string.Empty, 0));
			Assert.DoesNotContain(_db.GetPersonalDocumentTypes(false), t => t.DocumentType == 'V');
			Assert.Contains(_db.GetPersonalDocumentTypes(true), t => t.DocumentType == 'V');

			// Saving a deleted type again brings it back into the list with the new description,
			// and the loaded object starts unchanged.
			_db.Save(new PersonalDocumentType('V', "Vízum 2", 0));
			PersonalDocumentType type = _db.GetPersonalDocumentTypes(false).Find(t => t.DocumentType == 'V');
			Assert.Equal("Vízum 2", type.Description);
			Assert.False(type.Changed);
		}
	}
}
