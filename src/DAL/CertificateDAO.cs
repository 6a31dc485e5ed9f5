/*
 * Data access classes for the certificate reference tables. All but the special-mark DAO take
 * GenericDAO's queries unchanged. The special-mark DAO narrows GetAll by inspectorate, using flags
 * in its query param to pick between the main inspectorate's list and the caller's own.
 */
using System.Data.Common;
using IS.GTNExpert.Core.Data;
using IS.GTNExpert.Core.Data.Infrastructure.ParamQuery.Certificate;
using IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.GTNExpert.Platform.DAL.Common;

namespace IS.GTNExpert.DAL.Certificate
{
	public class CertificateFinallyDAO : GenericDAO<CertificateFinally> { }

	public class EducationDocumentTypeDAO : GenericDAO<EducationDocumentType> { }

	public class ReasonIssuedDAO : GenericDAO<ReasonIssued> { }

	public class CertificateWithPersonInfoViewDAO : GenericDAO<CertificateWithPersonInfoView> { }

	public class CertificateSpecialMarkDAO : GenericDAO<CertificateSpecialMark>
	{
		/// <summary>
		/// A centralized list is the main inspectorate's marks, for everyone; otherwise each
		/// inspectorate sees its own.
		/// </summary>
		protected override string Where(BaseQueryParam param, DbCommand cmd)
		{
			// Any param that is not a CertificateSpecialMarkQueryParam makes this cast throw
			// InvalidCastException.
			CertificateSpecialMarkQueryParam p = (CertificateSpecialMarkQueryParam)param;
			// For example, with centralized true and IsMain false, the result is the rows of
			// code-0 inspectorates and no parameter is added; every other combination filters by
			// the caller's own inspectorate_Id.
			if (p.IsCentralizedCertificateSpecialMarkReference && !p.IsMain)
				return " where inspectorate_Id in (select Id from Inspectorate where Code = 0)";
			AddParameter(cmd, "@inspectorate_Id", p.inspectorate_Id);
			return " where inspectorate_Id = @inspectorate_Id";
		}
	}
}
