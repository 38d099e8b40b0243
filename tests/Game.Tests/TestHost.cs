using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the start's host in a fresh data folder, behind the licence gate where a test needs the game.</summary>
public static class TestHost
{
	public static GameHost Create(string a_DataFolder = null)
	{
		UnityEngine.EngineHost.Log = TextWriter.Null;
		UnityEngine.EngineHost.ResourcesRoot = ResourcesRoot();
		UnityEngine.EngineHost.Reset();
		ResetStatics();
		return new GameHost(a_DataFolder ?? NewDataFolder());
	}

	/// <summary>
	/// Each start is a new process: the static state of the game and of the outside libraries (singletons, loaded
	/// masters, the logged-in user) goes back to what the type initializers set, so a start sees only the files of
	/// the starts before it, not their memory.
	/// </summary>
	static void ResetStatics()
	{
		Type[] game = typeof(CGameFSM).Assembly.GetTypes();
		foreach (Type owner in new[] { typeof(CGameFSM), typeof(App42Backend), typeof(UICamera), typeof(JSON), typeof(UnityEngine.Purchasing.StandInStore) })
		{
			foreach (Type t in owner.Assembly.GetTypes())
			{
				if (!t.IsGenericTypeDefinition)
				{
					ResetStatics(t);
					continue;
				}
				if (t.GetGenericArguments().Length != 1 || t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Length == 0)
				{
					continue;
				}
				Type constraint = Array.Find(t.GetGenericArguments()[0].GetGenericParameterConstraints(), x => x.IsClass) ?? typeof(object);
				foreach (Type a in game)
				{
					if (a.IsClass && !a.IsGenericTypeDefinition && constraint.IsAssignableFrom(a))
					{
						ResetStatics(t.MakeGenericType(a));
					}
				}
			}
		}
	}

	/// <summary>What each static field of a plain type held once its type initializer had run.</summary>
	static readonly Dictionary<FieldInfo, object> s_Initial = new Dictionary<FieldInfo, object>();
	static readonly HashSet<Type> s_Seen = new HashSet<Type>();

	static void ResetStatics(Type a_Type)
	{
		ConstructorInfo initializer = a_Type.TypeInitializer;
		if (initializer != null && !IsPlainInitializer(initializer))
		{
			return;
		}
		bool first = s_Seen.Add(a_Type);
		if (first)
		{
			RuntimeHelpers.RunClassConstructor(a_Type.TypeHandle);
		}
		foreach (FieldInfo f in a_Type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			if (f.IsLiteral || f.IsInitOnly)
			{
				continue;
			}
			if (first)
			{
				s_Initial[f] = Copy(f.GetValue(null));
			}
			f.SetValue(null, Copy(s_Initial[f]));
		}
	}

	/// <summary>A fresh copy of an initial value, so what a start changes in it is not seen by the next.</summary>
	static object Copy(object a_Value)
	{
		if (a_Value == null || a_Value is string || a_Value.GetType().IsValueType || a_Value is Delegate)
		{
			return a_Value;
		}
		if (a_Value is Array array)
		{
			return array.Clone();
		}
		Type t = a_Value.GetType();
		if (a_Value is System.Collections.IEnumerable && t.IsGenericType && t.GetConstructor(new[] { typeof(IEnumerable<>).MakeGenericType(t.GetGenericArguments().Length == 1 ? t.GetGenericArguments()[0] : typeof(KeyValuePair<,>).MakeGenericType(t.GetGenericArguments())) }) is ConstructorInfo copy)
		{
			return copy.Invoke(new[] { a_Value });
		}
		return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(a_Value, null);
	}

	static readonly Dictionary<ushort, OpCode> s_OpCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => (ushort)o.Value);

	/// <summary>
	/// A type initializer that only builds values (library calls, value types, plain objects whose constructors do the
	/// same) can run again at any time; one that reaches into the scene or the game's managers is left alone (touching
	/// its fields would run it before its scene exists).
	/// </summary>
	static bool IsPlainInitializer(MethodBase a_Initializer, int a_Depth = 0)
	{
		MethodBody body = a_Initializer.GetMethodBody();
		if (body == null || a_Depth > 3)
		{
			return false;
		}
		byte[] il = body.GetILAsByteArray();
		for (int i = 0; i < il.Length;)
		{
			OpCode op = s_OpCodes[il[i] == 0xFE ? (ushort)(0xFE00 | il[i + 1]) : il[i]];
			i += op.Size;
			if (op.OperandType == OperandType.InlineMethod)
			{
				MethodBase m = a_Initializer.Module.ResolveMethod(BitConverter.ToInt32(il, i), a_Initializer.DeclaringType.GetGenericArguments(), null);
				Type owner = m.DeclaringType;
				bool library = owner.Assembly.GetName().Name.StartsWith("System");
				if (!library && !owner.IsValueType && !(m.IsConstructor && !typeof(UnityEngine.Object).IsAssignableFrom(owner) && IsPlainInitializer(m, a_Depth + 1)))
				{
					return false;
				}
			}
			switch (op.OperandType)
			{
				case OperandType.InlineNone: break;
				case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
				case OperandType.InlineVar: i += 2; break;
				case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
				case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
				default: i += 4; break;
			}
		}
		return true;
	}

	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "cricket-tests", Guid.NewGuid().ToString("N"));
	}

	/// <summary>
	/// A first start in a fresh data folder, as a new user makes it: boot behind the licence gate, continue
	/// as a guest, close the guest details, open the starter pack, open all cards, done: the main menu.
	/// </summary>
	public static GameHost StartAtMainMenu()
	{
		GameHost host = Create();
		Assert.Contains("[page CROSS_PROMOTION_LOGIN_PAGE]", host.Start(GameHost.BaseScene));
		host.Click("OnContinueAsGuestButtonClicked");
		Assert.Contains("[page FTUE_STARTER_PACK_TAP]", host.Click("OnOkCrossClicked"));
		host.Click("OnTapped");
		host.Click("OnTapped");
		host.Click("OnTapped");
		Assert.True(IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), GameHost.Screen());
		return host;
	}

	/// <summary>A tap on a button of one page, where other pages on screen have a button of the same name.</summary>
	public static string ClickOnPage(GameHost a_Host, CUIPage.EUIPageId a_PageId, string a_Name)
	{
		return a_Host.Click(CUIManager.Instance.ActiveUIPageDictionary[a_PageId].GetComponentsInChildren<Transform>().First(x => x.name == a_Name).gameObject);
	}

	public static bool IsPageActive(CUIPage.EUIPageId a_PageId)
	{
		return CUIManager.Instance != null && CUIManager.Instance.ActiveUIPageDictionary.ContainsKey(a_PageId);
	}

	/// <summary>src/Resources of this work tree, wherever the tests are built to.</summary>
	static string ResourcesRoot([CallerFilePath] string a_ThisFile = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(a_ThisFile), "..", "..", "src", "Resources"));
	}
}
