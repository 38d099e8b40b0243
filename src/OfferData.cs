using System;
using System.Collections.Generic;

/// <summary>
/// The user's state of the running sale: one "offerIndex,used" entry per offer (used is 0 or 1),
/// saved as the "sales" value, entries joined by ';'.
/// </summary>
[Serializable]
public class OfferData
{
	public List<string> OfferItems = new List<string>();

	public OfferData()
	{
	}

	public OfferData(string a_strData)
	{
		if (string.IsNullOrEmpty(a_strData))
		{
			return;
		}
		foreach (string item in a_strData.Replace("\"", string.Empty).Split(';'))
		{
			if (item.Split(',').Length == 2)
			{
				OfferItems.Add(item);
			}
		}
	}

	public void AddItem(string a_item)
	{
		OfferItems.Add(a_item);
	}

	public void ClearList()
	{
		OfferItems.Clear();
	}

	/// <summary>
	/// Marks the offer at the index as used.
	/// </summary>
	public void UpdateItem(int a_index)
	{
		if (a_index < 0 || a_index >= OfferItems.Count)
		{
			return;
		}
		OfferItems[a_index] = OfferItems[a_index].Split(',')[0] + ",1";
	}

	public string GetString()
	{
		return string.Join(";", OfferItems.ToArray());
	}
}
