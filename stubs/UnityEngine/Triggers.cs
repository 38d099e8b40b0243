// Stand-in for the Unity engine: trigger overlaps, checked after each physics step, sent as OnTriggerEnter/OnTriggerStay/OnTriggerExit(Collider).
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Triggers
	{
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() => s_Touching.Clear();

		static bool Live(Collider c) => !c.m_Destroyed && c.enabled && c.gameObject.activeInHierarchy;

		// A pair counts when one of the two is a trigger and one of them moves with a Rigidbody (not the same one).
		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			bool moving = false;
			foreach (GameObject go in Engine.s_Objects)
				if (!go.m_Destroyed && !go.m_IsAsset)
					foreach (Component c in go.m_Components)
						if (c is Collider col) all.Add(col);
						else moving |= c is Rigidbody;
			if (!moving && s_Touching.Count == 0) return;
			all.RemoveAll(c => !Live(c));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				Rigidbody ra = a.attachedRigidbody;
				if (ra == null) continue;
				Bounds ba = a.bounds;
				foreach (Collider b in all)
				{
					if (b == a || !(a.isTrigger || b.isTrigger)) continue;
					Rigidbody rb = b.attachedRigidbody;
					if (rb == ra || (rb != null && now.Contains((b, a)))) continue;
					if (ba.Intersects(b.bounds)) now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				string message = s_Touching.Remove((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(a, b, message);
			}
			foreach ((Collider a, Collider b) in s_Touching)
				if (Live(a) && Live(b)) Send(a, b, "OnTriggerExit");
			s_Touching = now;
		}

		// each side hears of the other, on the collider's object and on the object of its Rigidbody
		static void Send(Collider a, Collider b, string message)
		{
			Tell(a, b, message);
			Tell(b, a, message);
		}

		static void Tell(Collider self, Collider other, string message)
		{
			if (!Live(self)) return;
			Messages.Send(self.gameObject, message, other, true, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) Messages.Send(r.gameObject, message, other, true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
