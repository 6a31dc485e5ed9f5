/*
 * Manages CertificateSpecialMark records through the CRUD layer with a typed query parameter.
 * Before each list query, the parameter is filled with the current user's inspectorate and with
 * regional option 96. The DAO can then filter by inspectorate and by whether the reference is
 * centralized. The option is read through a RegionOptionBLL that is created lazily.
 */
using System;
using System.Collections.Generic;
using IS.GTNExpert.Core.Data;
using IS.GTNExpert.Core.Data.Infrastructure.ParamQuery.Certificate;
using IS.GTNExpert.DAL.Certificate;
using IS.GTNExpert.Platform.BLL;
using IS.GTNExpert.Platform.BLL.Infrastructure.Enum;
using IS.GTNExpert.Platform.BLL.Validate;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.GTNExpert.Platform.DAL.Common;

namespace IS.GTNExpert.BLL.Certificate.BLL
{
    public class CertificateSpecialMarkBLL : AbstractCRUDBLL<CertificateSpecialMark, CertificateSpecialMarkQueryParam>
    {
	    protected IGetOption regionOptionBLL;

		/// <summary>
		/// The validator gets its own RegionOptionBLL instance, built here and checking the same
		/// option 96, separate from the one cached by the property below.
		/// </summary>
		public CertificateSpecialMarkBLL(List<UserRights> userRights, UnitOfWorkBase uow) : 
			base(userRights, uow, 
					new CentralizationDictionaryValidateRightItem(new RegionOptionBLL(userRights, uow), 96L)) { }

		/// <summary>
		/// The option source is created on first read and reused afterwards. The property is
		/// virtual, so a subclass can supply another IGetOption.
		/// </summary>
		protected virtual IGetOption RegionOptionBLL
		{
			get { 
				if (regionOptionBLL == null)
				{
					regionOptionBLL = new RegionOptionBLL(_userRights, uow);
				}
				return regionOptionBLL;
			}
		}

		protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<CertificateSpecialMarkDAO, IAbstractGetAllDAO>();
        }

		public override IAbstractDAO<CertificateSpecialMark> GetCRUDDAO()
		{
			return GetDAOFactory().GetDAO<CertificateSpecialMarkDAO, IAbstractDAO<CertificateSpecialMark>>();
		}

        protected override SortingValue DefaultSortGetAll()
        {
            return new SortingValue("Name", OrderType.ASC);
        }

        protected override BaseQueryParam SetDefaultValuesBaseQueryParamForGetAll(BaseQueryParam param)
        {
            // Only this parameter type has the inspectorate and centralization fields set below,
            // so any other type throws.
            if (!(param is CertificateSpecialMarkQueryParam))
            {
                throw new Exception("param не является типом CertificateSpecialMarkQueryParam");
            }
            CertificateSpecialMarkQueryParam p = (CertificateSpecialMarkQueryParam)param;

            p.inspectorate_Id = CurrentUserInspectorate.Id;
            p.InspectorateCode = CurrentUserInspectorate.Code;
			// IsMain is true only for inspectorate code 0. For example, code 0 gives true and code
			// 77 gives false.
			p.IsMain = CurrentUserInspectorate.Code == 0;
			p.IsCentralizedCertificateSpecialMarkReference = RegionOptionBLL.GetOptionBoolean(96L);
            // The base defaults are applied after these fields, to the same object.
            return base.SetDefaultValuesBaseQueryParamForGetAll(p);
        }
    }
}
