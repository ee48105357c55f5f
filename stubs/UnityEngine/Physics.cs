// A plain stand-in for the Unity engine: simple box physics, nothing more. Bodies fall, move by
// their velocity and are pushed out of solid boxes; trigger boxes send enter and exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode2D {
		Force,
		Impulse
	}

	public struct LayerMask {

		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;

		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct RaycastHit2D {
	}

	public class Rigidbody2D : Component {

		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;

		public void AddForce(Vector2 force, ForceMode2D mode) =>
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
	}

	public class Collider2D : Component {

		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {

		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 Center => (Vector2)transform.position + (Vector2)Vector3.Scale(transform.lossyScale, offset);

		internal Vector2 Half {
			get {
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Vector2(Math.Abs(s.x), Math.Abs(s.y)) / 2;
			}
		}

		/// <summary>
		/// How deep this box and the other overlap on each axis; both are positive only when they overlap.
		/// </summary>
		internal Vector2 Overlap(BoxCollider2D other) {
			Vector2 d = Center - other.Center, reach = Half + other.Half;
			return new Vector2(reach.x - Math.Abs(d.x), reach.y - Math.Abs(d.y));
		}

		internal float DistanceTo(Vector2 point) {
			Vector2 d = Center - point, h = Half;
			return new Vector2(Math.Max(Math.Abs(d.x) - h.x, 0), Math.Max(Math.Abs(d.y) - h.y, 0)).magnitude;
		}
	}

	public static class Physics2D {

		static readonly Vector2 gravity = new Vector2(0, -9.81f);

		internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// A collider on a layer of the mask that the circle touches, triggers included, else null.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
			Boxes().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.DistanceTo(point) <= radius);

		static List<BoxCollider2D> Boxes() =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();

		internal static void Step() {
			List<BoxCollider2D> boxes = Boxes();
			foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b).ToList()) {
				body.velocity += gravity * body.gravityScale * Time.fixedDeltaTime;
				body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
				foreach (BoxCollider2D mine in body.gameObject.components.OfType<BoxCollider2D>().ToList()) {
					foreach (BoxCollider2D other in boxes.Where(c => c.gameObject != body.gameObject)) {
						if (!mine.isTrigger && !other.isTrigger)
							PushOut(body, mine, other);
						else if (other.isTrigger)
							TellTrigger(mine, other);
					}
				}
			}
		}

		/// <summary>
		/// Along the axis of least overlap; that part of the velocity is zeroed, and friction (Unity's
		/// default 0.4) slows the other part by at most 0.4 times the speed zeroed.
		/// </summary>
		static void PushOut(Rigidbody2D body, BoxCollider2D mine, BoxCollider2D solid) {
			Vector2 o = mine.Overlap(solid), d = mine.Center - solid.Center;
			if (o.x <= 0 || o.y <= 0)
				return;
			if (o.x < o.y) {
				body.transform.position += new Vector3(d.x < 0 ? -o.x : o.x, 0);
				body.velocity = new Vector2(0, Slowed(body.velocity.y, body.velocity.x));
			} else {
				body.transform.position += new Vector3(0, d.y < 0 ? -o.y : o.y);
				body.velocity = new Vector2(Slowed(body.velocity.x, body.velocity.y), 0);
			}
		}

		static float Slowed(float along, float stopped) => Math.Sign(along) * Math.Max(Math.Abs(along) - 0.4f * Math.Abs(stopped), 0);

		/// <summary>
		/// OnTriggerEnter2D or OnTriggerExit2D goes to the behaviours of both objects, each given the other's collider.
		/// </summary>
		static void TellTrigger(BoxCollider2D mine, BoxCollider2D trigger) {
			Vector2 o = mine.Overlap(trigger);
			bool now = o.x > 0 && o.y > 0;
			if (now == touching.Contains((mine, trigger)))
				return;
			if (now)
				touching.Add((mine, trigger));
			else
				touching.Remove((mine, trigger));
			string message = now ? "OnTriggerEnter2D" : "OnTriggerExit2D";
			foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, message, mine);
			foreach (MonoBehaviour b in mine.gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(b, message, trigger);
		}
	}
}
