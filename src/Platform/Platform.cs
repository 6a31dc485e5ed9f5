using System;

namespace IS.GTNExpert.Platform.Common
{
	public static class ExceptionHelper
	{
		/// <summary>
		/// The message followed by those of all inner exceptions, one per line.
		/// </summary>
		public static string GetFullMessage(Exception ex) =>
			ex.InnerException == null ? ex.Message : ex.Message + Environment.NewLine + GetFullMessage(ex.InnerException);
	}
}

namespace IS.GTNExpert.Platform.BLL.Infrastructure.Enum
{
	public enum OrderType { ASC, DESC }
}

namespace IS.GTNExpert.Platform.Core.Data
{
	using IS.GTNExpert.Platform.BLL.Infrastructure.Enum;

	/// <summary>
	/// An entity is stored in the table named after its class, one column per property.
	/// </summary>
	public abstract class Entity
	{
		public long Id { get; set; }
	}

	public abstract class NamedEntity : Entity
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// Code 0 is the main inspectorate.
	/// </summary>
	public class Inspectorate : NamedEntity
	{
		public int Code { get; set; }
	}

	public class RegionOption : Entity
	{
		public bool Value { get; set; }
	}

	/// <summary>
	/// A right of the current user on the objects of one entity class.
	/// </summary>
	public class UserRights
	{
		public string ObjectName { get; set; }
		public bool CanRead { get; set; }
		public bool CanChange { get; set; }
	}

	public class SortingValue
	{
		public string Field { get; }
		public OrderType Order { get; }

		public SortingValue(string field, OrderType order)
		{
			Field = field;
			Order = order;
		}
	}
}

namespace IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery
{
	public class BaseQueryParam
	{
		public IS.GTNExpert.Platform.Core.Data.SortingValue Sort { get; set; }
	}
}
