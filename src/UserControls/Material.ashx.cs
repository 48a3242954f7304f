/*
 * Serves one page of materials as JSON for an Ext.Net store. The handler reads start, limit, sort,
 * dir and query from the request. Materials then loads every matching material, sorts the list in
 * memory by the named field, and cuts out the requested range.
 */
using System;
using System.Data;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.UserControls
{
	public class Material : IHttpHandler
	{

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/json";

			// Defaults give the first 10 rows; a start or limit that is not a number makes
			// int.Parse throw.
			int start = 0;
			int limit = 10;
			string sort = string.Empty;
			string dir = string.Empty;
			string filter = string.Empty;

			if (!string.IsNullOrEmpty(context.Request["start"]))
			{
				start = int.Parse(context.Request["start"]);
			}

			if (!string.IsNullOrEmpty(context.Request["limit"]))
			{
				limit = int.Parse(context.Request["limit"]);
			}

			if (!string.IsNullOrEmpty(context.Request["sort"]))
			{
				sort = context.Request["sort"];
			}

			if (!string.IsNullOrEmpty(context.Request["dir"]))
			{
				dir = context.Request["dir"];
			}

			if (!string.IsNullOrEmpty(context.Request["query"]))
			{
				filter = context.Request["query"];
			}

			Ext.Net.Paging<Materials.MaterialItem> materials = Materials.PlantsPaging(start, limit, sort, dir, filter);

			// The output is an object literal such as {total:25,'material':[...]}, with an
			// unquoted total key and a single-quoted material key.
			context.Response.Write(string.Format("{{total:{1},'material':{0}}}", Ext.Net.JSON.Serialize(materials.Data), materials.TotalRecords));
		}

		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

	}

	public class Materials
	{
		/// <summary>
		/// 获取物料
		/// </summary>
		/// <param name="start"></param>
		/// <param name="limit"></param>
		/// <param name="sort"></param>
		/// <param name="dir"></param>
		/// <param name="filter"></param>
		/// <returns></returns>
		public static Ext.Net.Paging<MaterialItem> PlantsPaging(int start, int limit, string sort, string dir, string filter)
		{
			// All matches are loaded, using int.MaxValue as the count, so that sorting and paging
			// cover the whole result.
			List<Materials.MaterialItem> materials = MaterialData(filter, int.MaxValue);
			if (!string.IsNullOrEmpty(sort))
			{
				// Sorting reads a public field named exactly by sort (GetField is case-sensitive);
				// an unknown name returns null and throws when the comparer runs.
				materials.Sort(delegate(Materials.MaterialItem x, Materials.MaterialItem y)
				{
					// Any dir other than "DESC" sorts ascending.
					int dirction = dir == "DESC" ? -1 : 1;
					object column1 = x.GetType().GetField(sort).GetValue(x);
					object column2 = y.GetType().GetField(sort).GetValue(y);
					return System.Collections.CaseInsensitiveComparer.Default.Compare(column1, column2) * dirction;
				});
			}

			// This clamps the page to the list; with 25 items, start 20 and limit 10, limit
			// becomes 5 and GetRange(20, 5) returns the last five.
			if (start + limit > materials.Count)
			{
				limit = materials.Count - start;
			}

			// If start is past the end, limit goes negative and the whole list is returned instead
			// of a range.
			List<Materials.MaterialItem> result = start >= 0 && limit >= 0 ? materials.GetRange(start, limit) : materials;
			return new Ext.Net.Paging<Materials.MaterialItem>(result, materials.Count);
		}

		public static List<MaterialItem> MaterialData(string filter, int count)
		{
			bllMaterial dal = new bllMaterial();
			List<ALSAREL.Core.Model.BOM_MATERIAL> materialList = new List<ALSAREL.Core.Model.BOM_MATERIAL>();
			// An empty filter or "*" loads all materials; any other filter is lowercased before
			// the query.
			if (!string.IsNullOrEmpty(filter) && filter != "*")
			{
				materialList = dal.GetMaterialList(filter.ToLower(), count);
			}
			else
			{
				materialList = dal.GetMaterialList(count);
			}
			List<MaterialItem> materials = new List<MaterialItem>();

			foreach (ALSAREL.Core.Model.BOM_MATERIAL item in materialList)
			{
				MaterialItem mi = new MaterialItem();
				mi.MATERIAL_ID = item.MATERIAL_ID;
				mi.MATERIAL_NAME = item.MATERIAL_NAME;
				mi.TEXTURE_DSCR = item.TEXTURE_DSCR;
				mi.SPEC_DSCR = item.SPEC_DSCR;
				materials.Add(mi);
			}
			return materials;
		}

		/// <summary>
		/// These members are public fields rather than properties because the sort finds them with
		/// GetField.
		/// </summary>
		public class MaterialItem
		{
			public string MATERIAL_ID;
			public string MATERIAL_NAME;
			public string TEXTURE_DSCR;
			public string SPEC_DSCR;
		}
	}
}
