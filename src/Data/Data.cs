/*
 * Certificate entities, each stored by GenericDAO in the table named after its class, plus the
 * query param whose flags drive the special-mark filter.
 */
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.GTNExpert.Core.Data
{
	public class CertificateFinally : NamedEntity { }

	public class EducationDocumentType : NamedEntity { }

	public class ReasonIssued : NamedEntity { }

	public class CertificateSpecialMark : NamedEntity
	{
		/// <summary>
		/// Owner of the mark; CertificateSpecialMarkDAO filters GetAll on this column.
		/// </summary>
		public long inspectorate_Id { get; set; }
	}

	/// <summary>
	/// A row of the view that joins a certificate, its holder and its inspectorate.
	/// </summary>
	public class CertificateWithPersonInfoView : Entity
	{
		public int InspectorateCode { get; set; }
		public string Number { get; set; }
		public string PersonName { get; set; }
	}
}

namespace IS.GTNExpert.Core.Data.Infrastructure.ParamQuery.Certificate
{
	public class CertificateSpecialMarkQueryParam : BaseQueryParam
	{
		/// <summary>
		/// Used by the special-mark filter in every case except the centralized list read by a
		/// non-main inspectorate.
		/// </summary>
		public long inspectorate_Id { get; set; }
		public int InspectorateCode { get; set; }
		/// <summary>
		/// Read together with the centralization flag below to choose the special-mark filter.
		/// </summary>
		public bool IsMain { get; set; }
		public bool IsCentralizedCertificateSpecialMarkReference { get; set; }
	}
}
