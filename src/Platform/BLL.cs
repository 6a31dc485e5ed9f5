/*
 * Business-layer bases that run a rights check before every DAO call. BaseBLL finds the user's
 * right for the entity by class name and passes it, together with the current inspectorate, to an
 * IValidateRightItem. Get and GetAll validate reading, while Save and Delete validate changing.
 * Each validator extends the one before it: the base checks the read or change flag, the only-main
 * one also refuses changes from inspectorates whose Code is not 0, and the centralization one
 * applies that rule only while a boolean region option is on.
 */
using System;
using System.Collections.Generic;
using IS.GTNExpert.Platform.BLL.Interface;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.GTNExpert.Platform.DAL.Common;

namespace IS.GTNExpert.Platform.BLL.Interface
{
	public interface IValidateRightItem
	{
		/// <summary>
		/// Throws UnauthorizedAccessException unless the user may read (with change: may change).
		/// </summary>
		void Validate(UserRights right, Inspectorate inspectorate, bool change);
	}
}

namespace IS.GTNExpert.Platform.BLL.Validate
{
	public class BaseValidateRightItem : IValidateRightItem
	{
		public virtual void Validate(UserRights right, Inspectorate inspectorate, bool change)
		{
			// A missing right counts as no right. With change true only CanChange is checked, so
			// CanChange without CanRead still allows changes.
			if (right == null || !(change ? right.CanChange : right.CanRead))
				throw new UnauthorizedAccessException("Недостаточно прав");
		}
	}

	public class OnlyMainInspectorateValidateRightItem : BaseValidateRightItem
	{
		public override void Validate(UserRights right, Inspectorate inspectorate, bool change)
		{
			base.Validate(right, inspectorate, change);
			// Reads are never restricted by inspectorate. Because of short-circuiting, IsOnlyMain
			// is called only for a change from a non-main inspectorate; for example, Code 5 with
			// change true and the option on throws.
			if (change && inspectorate.Code != 0 && IsOnlyMain())
				throw new UnauthorizedAccessException("Изменять может только главная инспекция");
		}

		protected virtual bool IsOnlyMain() => true;
	}

	/// <summary>
	/// Changing needs the main inspectorate only while the option is on.
	/// </summary>
	public class CentralizationDictionaryValidateRightItem : OnlyMainInspectorateValidateRightItem
	{
		private readonly IGetOption option;
		private readonly long optionId;

		public CentralizationDictionaryValidateRightItem(IGetOption option, long optionId)
		{
			this.option = option;
			this.optionId = optionId;
		}

		/// <summary>
		/// Asks the option source on each qualifying change check; nothing is cached here.
		/// </summary>
		protected override bool IsOnlyMain() => option.GetOptionBoolean(optionId);
	}
}

namespace IS.GTNExpert.Platform.BLL
{
	public interface IGetOption
	{
		bool GetOptionBoolean(long optionId);
	}

	/// <summary>
	/// Region options are rows of RegionOption; an option with no row is off.
	/// </summary>
	public class RegionOptionBLL : IGetOption
	{
		private readonly UnitOfWorkBase uow;

		/// <summary>
		/// Option reads go through no rights check.
		/// </summary>
		public RegionOptionBLL(List<UserRights> userRights, UnitOfWorkBase uow) => this.uow = uow;

		/// <summary>
		/// Get returns null when there is no row, and == true turns both null and false into false.
		/// </summary>
		public bool GetOptionBoolean(long optionId) =>
			new DAOFactory(uow).GetDAO<GenericDAO<RegionOption>, IAbstractDAO<RegionOption>>().Get(optionId)?.Value == true;
	}

	public abstract class BaseBLL<T> where T : Entity
	{
		protected List<UserRights> _userRights;
		protected UnitOfWorkBase uow;
		private readonly IValidateRightItem validateRightItem;
		private Inspectorate currentUserInspectorate;

		protected BaseBLL(List<UserRights> userRights, UnitOfWorkBase uow, IValidateRightItem validateRightItem)
		{
			_userRights = userRights;
			this.uow = uow;
			this.validateRightItem = validateRightItem;
		}

		/// <summary>
		/// The inspectorate is loaded on first use and kept for this BLL instance; a null result is
		/// queried again on the next access.
		/// </summary>
		protected Inspectorate CurrentUserInspectorate =>
			currentUserInspectorate ??= GetDAOFactory().GetDAO<GenericDAO<Inspectorate>, IAbstractDAO<Inspectorate>>().Get(uow.InspectorateId);

		protected DAOFactory GetDAOFactory() => new DAOFactory(uow);

		protected abstract IAbstractGetAllDAO GetAllDAO();

		protected virtual SortingValue DefaultSortGetAll() => null;

		protected virtual BaseQueryParam NewQueryParam() => new BaseQueryParam();

		protected virtual BaseQueryParam SetDefaultValuesBaseQueryParamForGetAll(BaseQueryParam param)
		{
			// A sort set by the caller wins; the base default is null, which means unsorted.
			param.Sort ??= DefaultSortGetAll();
			return param;
		}

		/// <summary>
		/// Checks the user's right on the objects of T to read, or with change, to change.
		/// </summary>
		protected void ValidateRight(bool change) =>
			validateRightItem.Validate(_userRights.Find(r => r.ObjectName == typeof(T).Name), CurrentUserInspectorate, change);

		public List<T> GetAll() => GetAll(NewQueryParam());

		public List<T> GetAll(BaseQueryParam param)
		{
			ValidateRight(false);
			// The cast relies on the DAO returning a List<T>, which GenericDAO's Read does.
			return (List<T>)GetAllDAO().GetAll(SetDefaultValuesBaseQueryParamForGetAll(param));
		}
	}

	public abstract class AbstractCRUDBLL<T, TQueryParam> : BaseBLL<T> where T : Entity where TQueryParam : BaseQueryParam, new()
	{
		protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, IValidateRightItem validateRightItem) : base(userRights, uow, validateRightItem) { }

		public abstract IAbstractDAO<T> GetCRUDDAO();

		/// <summary>
		/// Makes the parameterless GetAll build the subclass's own param type.
		/// </summary>
		protected override BaseQueryParam NewQueryParam() => new TQueryParam();

		public T Get(long id)
		{
			ValidateRight(false);
			return GetCRUDDAO().Get(id);
		}

		/// <summary>
		/// Inserts a new item (Id 0, then set) or updates an existing one.
		/// </summary>
		public void Save(T item)
		{
			ValidateRight(true);
			GetCRUDDAO().Save(item);
		}

		public void Delete(long id)
		{
			ValidateRight(true);
			GetCRUDDAO().Delete(id);
		}
	}

	public abstract class AbstractCRUDBLL<T> : AbstractCRUDBLL<T, BaseQueryParam> where T : Entity
	{
		protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, IValidateRightItem validateRightItem) : base(userRights, uow, validateRightItem) { }
	}
}
