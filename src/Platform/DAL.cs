/*
 * Reflection-based ADO.NET access. GenericDAO<T> writes SQL for the table named after T, binds one
 * parameter per property and reads rows back into new T objects by column name. DAOFactory creates
 * DAOs bound to a UnitOfWorkBase, and every command they run uses its open connection. GetAll
 * builds the select, lets subclasses append a parameterized filter and then adds an optional order
 * by.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using IS.GTNExpert.Platform.Core.Data;
using IS.GTNExpert.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.GTNExpert.Platform.DAL.Common
{
	/// <summary>
	/// The logged-in user's open connection and the inspectorate the user works in.
	/// </summary>
	public class UnitOfWorkBase
	{
		public DbConnection Connection { get; }
		public long InspectorateId { get; }

		public UnitOfWorkBase(DbConnection connection, long inspectorateId)
		{
			Connection = connection;
			InspectorateId = inspectorateId;
		}
	}

	public interface IAbstractGetAllDAO
	{
		IList GetAll(BaseQueryParam param);
	}

	public interface IAbstractDAO<T>
	{
		T Get(long id);
		void Save(T item);
		void Delete(long id);
	}

	public abstract class BaseDAO
	{
		public UnitOfWorkBase Uow { get; set; }
	}

	public class DAOFactory
	{
		private readonly UnitOfWorkBase uow;

		public DAOFactory(UnitOfWorkBase uow) => this.uow = uow;

		/// <summary>
		/// A new DAO is built on each call, and the double cast defers the type check to run time,
		/// so a TDAO that does not implement TInterface throws InvalidCastException.
		/// </summary>
		public TInterface GetDAO<TDAO, TInterface>() where TDAO : BaseDAO, new() => (TInterface)(object)new TDAO { Uow = uow };
	}

	/// <summary>
	/// ADO.NET access to the table named after T, with a column per property of T.
	/// </summary>
	public class GenericDAO<T> : BaseDAO, IAbstractGetAllDAO, IAbstractDAO<T> where T : Entity, new()
	{
		/// <summary>
		/// Computed once per T. Id is left out because inserts let the database assign it and
		/// updates use it only in the where clause.
		/// </summary>
		private static readonly PropertyInfo[] columns = typeof(T).GetProperties().Where(p => p.Name != "Id").ToArray();

		public IList GetAll(BaseQueryParam param)
		{
			DbCommand cmd = Uow.Connection.CreateCommand();
			// The filter runs before the sort is appended so it can add its parameters to cmd; its
			// text must start with a space.
			cmd.CommandText = "select * from " + typeof(T).Name + Where(param, cmd);
			if (param.Sort != null)
			{
				// Only names of real properties of T go into the SQL text; the enum prints as ASC
				// or DESC.
				PropertyInfo field = typeof(T).GetProperty(param.Sort.Field) ?? throw new ArgumentException("Unknown sort field " + param.Sort.Field);
				cmd.CommandText += " order by " + field.Name + " " + param.Sort.Order;
			}
			return Read(cmd);
		}

		/// <summary>
		/// The filter of GetAll, with its values added to cmd as parameters.
		/// </summary>
		protected virtual string Where(BaseQueryParam param, DbCommand cmd) => "";

		/// <summary>
		/// FirstOrDefault yields null when no row has the Id.
		/// </summary>
		public T Get(long id) => Read(Command("select * from " + typeof(T).Name + " where Id = @Id", id)).FirstOrDefault();

		public void Save(T item)
		{
			string sql = item.Id == 0
				? "insert into " + typeof(T).Name + " (" + string.Join(", ", columns.Select(c => c.Name)) + ") values (" + string.Join(", ", columns.Select(c => "@" + c.Name)) + ") returning Id"
				: "update " + typeof(T).Name + " set " + string.Join(", ", columns.Select(c => c.Name + " = @" + c.Name)) + " where Id = @Id";
			// @Id is bound for inserts too, even though the insert SQL does not use it.
			DbCommand cmd = Command(sql, item.Id);
			foreach (PropertyInfo c in columns)
				AddParameter(cmd, "@" + c.Name, c.GetValue(item));
			// An insert returns the new key through returning Id, so a new item with Id 0 might
			// get 7. An update returns no row, so ExecuteScalar gives null and the old Id is kept.
			item.Id = Convert.ToInt64(cmd.ExecuteScalar() ?? item.Id);
		}

		public void Delete(long id) => Command("delete from " + typeof(T).Name + " where Id = @Id", id).ExecuteNonQuery();

		protected static void AddParameter(DbCommand cmd, string name, object value)
		{
			DbParameter p = cmd.CreateParameter();
			p.ParameterName = name;
			// null is stored as DBNull.Value, the ADO.NET form of SQL NULL.
			p.Value = value ?? DBNull.Value;
			cmd.Parameters.Add(p);
		}

		private DbCommand Command(string sql, long id)
		{
			DbCommand cmd = Uow.Connection.CreateCommand();
			cmd.CommandText = sql;
			AddParameter(cmd, "@Id", id);
			return cmd;
		}

		private static List<T> Read(DbCommand cmd)
		{
			List<T> list = new List<T>();
			using (DbDataReader r = cmd.ExecuteReader())
			{
				// Columns are matched to properties by exact name once per reader; a column with
				// no matching property leaves null in props.
				PropertyInfo[] props = Enumerable.Range(0, r.FieldCount).Select(i => typeof(T).GetProperty(r.GetName(i))).ToArray();
				while (r.Read())
				{
					T item = new T();
					for (int i = 0; i < props.Length; i++)
						if (!r.IsDBNull(i))
							props[i].SetValue(item, Convert.ChangeType(r.GetValue(i), props[i].PropertyType));
					list.Add(item);
				}
			}
			return list;
		}
	}
}
