// Stand-in for the App42 SDK: the storage service (JSON documents per database and collection, queries), served by the in-process backend.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	/// <summary>
	/// This stub has only three operators, while the App42 SDK's Operator also offers others such
	/// as NOT_EQUALS, LIKE and OR.
	/// </summary>
	public enum Operator
	{
		EQUALS,
		INLIST,
		AND
	}

	public class Query
	{
		internal string m_key;
		internal object m_value;
		internal Operator m_operator;
		internal Query m_left, m_right;

		internal bool Matches(JObject a_doc)
		{
			switch (m_operator)
			{
				case Operator.AND:
					return m_left.Matches(a_doc) && m_right.Matches(a_doc);
				case Operator.INLIST:
					return m_value is IEnumerable list && !(m_value is string)
						&& list.Cast<object>().Any(v => App42Backend.Same(a_doc[m_key], v));
				default:
					return App42Backend.Same(a_doc[m_key], m_value);
			}
		}
	}

	public static class QueryBuilder
	{
		public static Query Build(string a_key, object a_value, Operator a_operator)
		{
			return new Query { m_key = a_key, m_value = a_value, m_operator = a_operator };
		}

		public static Query CompoundOperator(Query a_left, Operator a_operator, Query a_right)
		{
			return new Query { m_left = a_left, m_operator = a_operator, m_right = a_right };
		}
	}

	public class Storage : App42Response
	{
		public class JSONDocument
		{
			string m_docId, m_jsonDoc, m_updatedAt;

			internal JSONDocument(string a_docId, string a_jsonDoc, string a_updatedAt)
			{
				m_docId = a_docId;
				m_jsonDoc = a_jsonDoc;
				m_updatedAt = a_updatedAt;
			}

			public string GetDocId() { return m_docId; }
			public string GetJsonDoc() { return m_jsonDoc; }
			public string GetUpdatedAt() { return m_updatedAt; }
			public override string ToString() { return m_jsonDoc; }
		}

		string m_dbName, m_collectionName;
		IList<JSONDocument> m_jsonDocList;

		internal Storage(string a_dbName, string a_collectionName, IList<JSONDocument> a_docs)
		{
			m_dbName = a_dbName;
			m_collectionName = a_collectionName;
			m_jsonDocList = a_docs;
		}

		public IList<JSONDocument> GetJsonDocList() { return m_jsonDocList; }
		public override string ToString() { return m_dbName + "/" + m_collectionName + ": " + m_jsonDocList.Count + " document(s)"; }
	}

	public class StorageService
	{
		/// <summary>
		/// Documents go to the local data file through App42Backend rather than to the App42 cloud.
		/// Invalid JSON reaches the callback as a 400 App42Exception on a later frame.
		/// </summary>
		public void InsertJSONDocument(string a_dbName, string a_collectionName, string a_json, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Insert(a_dbName, a_collectionName, App42Backend.Parse(a_json)));
		}

		public void FindDocumentByKeyValue(string a_dbName, string a_collectionName, string a_key, object a_value, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Find(a_dbName, a_collectionName, d => App42Backend.Same(d[a_key], a_value), 0, int.MaxValue));
		}

		public void FindDocumentsByQuery(string a_dbName, string a_collectionName, Query a_query, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Find(a_dbName, a_collectionName, a_query.Matches, 0, int.MaxValue));
		}

		public void FindDocumentsByQueryWithPaging(string a_dbName, string a_collectionName, Query a_query, int a_max, int a_offset, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Find(a_dbName, a_collectionName, a_query.Matches, a_offset, a_max));
		}

		public void SaveOrUpdateDocumentByKeyValue(string a_dbName, string a_collectionName, string a_key, string a_value, string a_json, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SaveOrUpdate(a_dbName, a_collectionName, a_key, a_value, App42Backend.Parse(a_json)));
		}

		public void SaveOrUpdateDocumentByKeyValue(string a_dbName, string a_collectionName, string a_key, string a_value, Dictionary<string, object> a_json, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SaveOrUpdate(a_dbName, a_collectionName, a_key, a_value, JObject.FromObject(a_json)));
		}

		public void AddOrUpdateKeys(string a_dbName, string a_collectionName, string a_docId, string a_json, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.AddOrUpdateKeys(a_dbName, a_collectionName, a_docId, App42Backend.Parse(a_json)));
		}
	}
}
