// Stand-in for the Unity engine: Camera, renderers, sprites, text and the Animator. Nothing is drawn;
// renderers keep the sprite, colour and flags that a player would see.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public Color backgroundColor;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera cam = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (cam != null) return cam;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x - Screen.width / 2f) * unit, p.y + (screen.y - Screen.height / 2f) * unit, p.z + screen.z);
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	/// <summary>Blank placeholder art: a sprite is only its name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		public bool enabled = true;
		public int sortingOrder;

		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>Blank frames with the names the scripts wait for, played in a loop at frameRate.</summary>
	public class RuntimeAnimatorController : Object
	{
		internal readonly Sprite[] frames;
		internal readonly float frameRate;

		public RuntimeAnimatorController(string name, string[] frameNames, float frameRate = 12)
		{
			this.name = name;
			frames = System.Array.ConvertAll(frameNames, n => new Sprite(n));
			this.frameRate = frameRate;
		}
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		[System.NonSerialized] double clock;

		public float speed = 1;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				if (value == controller) return;
				controller = value;
				clock = 0;
			}
		}

		internal void Advance(float dt)
		{
			SpriteRenderer rend = GetComponent<SpriteRenderer>();
			if (controller == null || controller.frames.Length == 0 || rend == null) return;
			clock += dt * speed * controller.frameRate;
			rend.sprite = controller.frames[(int)System.Math.Floor(clock) % controller.frames.Length];
		}
	}
}
