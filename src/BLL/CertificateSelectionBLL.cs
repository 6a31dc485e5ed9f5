/*
 * Lists CertificateWithPersonInfoView rows through BaseBLL. Unlike the other classes here, it does
 * not derive from AbstractCRUDBLL, so it supplies only a list DAO and offers no create, update or
 * delete path. Rows are sorted by InspectorateCode ascending by default.
 */
using System.Collections.Generic;
using IS.GTNExpert.Core.Data;
using IS.GTNExpert.DAL.Certificate;
using IS.GTNExpert.Platform.BLL;
using IS.GTNExpert.Platform.BLL.Infrastructure.Enum;
using IS.GTNExpert.Platform.BLL.Interface;
using IS.GTNExpert.Platform.BLL.Validate;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.DAL.Common;

namespace IS.GTNExpert.BLL.Certificate.BLL
{
    public class CertificateSelectionBLL : BaseBLL<CertificateWithPersonInfoView>
    {
        /// <summary>
        /// Rights are checked with BaseValidateRightItem rather than the main-inspectorate
        /// validator used by the dictionary classes.
        /// </summary>
        public CertificateSelectionBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow, new BaseValidateRightItem()) { }

        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<CertificateWithPersonInfoViewDAO, IAbstractGetAllDAO>();
        }

        protected override SortingValue DefaultSortGetAll()
        {
            return new SortingValue("InspectorateCode", OrderType.ASC);
        }
    }
}
