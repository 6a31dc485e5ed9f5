/*
 * Gives EducationDocumentType records list and edit access through the shared CRUD layer. It
 * supplies the EducationDocumentTypeDAO, taken from the DAO factory once as a list reader and once
 * as a CRUD accessor, and a default sort by Name ascending. Edit rights are checked by
 * OnlyMainInspectorateValidateRightItem.
 */
using System.Collections.Generic;
using IS.GTNExpert.Core.Data;
using IS.GTNExpert.DAL.Certificate;
using IS.GTNExpert.Platform.BLL;
using IS.GTNExpert.Platform.BLL.Infrastructure.Enum;
using IS.GTNExpert.Platform.BLL.Validate;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.DAL.Common;

namespace IS.GTNExpert.BLL.Certificate.BLL
{
    public class EducationDocumentTypeBLL : AbstractCRUDBLL<EducationDocumentType>
    {
        public EducationDocumentTypeBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow, new OnlyMainInspectorateValidateRightItem()) { }

        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<EducationDocumentTypeDAO, IAbstractGetAllDAO>();
        }

        public override IAbstractDAO<EducationDocumentType> GetCRUDDAO()
        {
            return GetDAOFactory().GetDAO<EducationDocumentTypeDAO, IAbstractDAO<EducationDocumentType>>();
        }

        protected override SortingValue DefaultSortGetAll()
        {
            return new SortingValue("Name", OrderType.ASC);
        }
    }
}
