/*
 * Tests for individual level components, each building its own objects through the Obj, Box and
 * Camera helpers, then stepping the engine with Engine.Frame or Engine.Run and checking positions,
 * velocities, log messages or whether objects still exist. Engine, Input and Debug.messages are
 * static and shared by every test, so parallel runs are turned off and the constructor resets the
 * engine before each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every test.
	/// </summary>
	public LevelTests() => Engine.Reset();

	static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		// Parenting happens before positioning, so x and y are always world coordinates.
		if (parent) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Box(GameObject g, float w = 1, float h = 1, bool trigger = false)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 1);
		b.isTrigger = trigger;
		return g;
	}

	static GameObject Camera()
	{
		GameObject cam = Obj("Camera", 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	[Fact]
	public void CoinGroupPastTheLeftEdgeIsRemoved()
	{
		// Both groups start at the origin, and only the one moved to x -25 should go, so the kept
		// one shows that removal depends on position.
		var gone = new GameObject("group").AddComponent<CoinGrpCtrl>().gameObject;
		var kept = new GameObject("group").AddComponent<CoinGrpCtrl>().gameObject;
		gone.transform.position = new Vector3(-25, 0, 0);
		Engine.Frame();
		Assert.False(gone);
		Assert.True(kept);
	}

	[Fact]
	public void JumpPadBouncesThePlayerAndPiratesNotDrawingSwords()
	{
		Obj("GameController", 0, 0, "GameController").AddComponent<GameCtrl>().diffFactor = 2;
		AddJumpCtrl pad = Box(Obj("Pad", 5), 1, 1, true).AddComponent<AddJumpCtrl>();
		pad.jumpFX = Engine.Prefab(Obj("FX"));
		pad.jumpFX.AddComponent<SpriteRenderer>();
		pad.landSFX = new AudioClip("land");
		pad.offset = 1;
		GameObject player = Obj("Player");
		Rigidbody body = player.AddComponent<Rigidbody>();
		Box(Obj("Body", 0, 0, "Player", player));
		// Two pirates stand on the pad: one drawing its sword and one running. Only the runner
		// should be bounced.
		Rigidbody[] pirates = new[] { "drawSwordFull", "run" }.Select(state =>
		{
			GameObject p = Box(Obj("Pirate", 5, 0, "Pirate"));
			p.AddComponent<Animator>().Play(state);
			return p.AddComponent<Rigidbody>();
		}).ToArray();
		// One frame with the player away from the pad lets components start before the player
		// steps onto it at x 5.
		Engine.Frame();
		player.transform.position = new Vector3(5, 0, 0);
		Engine.Run(0.06f);
		// The FX appears at the pad's position raised by offset: (5, 0) plus 1 on y gives (5, 1,
		// 0).
		Assert.Equal(new Vector3(5, 1, 0), Object.FindObjectOfType<SpriteRenderer>().transform.position);
		Assert.Equal("land", Object.FindObjectOfType<AudioSource>().clip.name);
		Assert.Equal(new Vector3(0, 10, 0), body.velocity);
		Assert.Equal(Vector3.zero, pirates[0].velocity);
		Assert.Equal(new Vector3(0, 10, 0), pirates[1].velocity);
	}

	[Fact]
	public void CrocJumpTurnsItsParentsColliderOffOnce()
	{
		GameObject water = Box(Obj("Water"));
		Obj("Croc", 0, 0, "Untagged", water).AddComponent<CrocCtrl>().gameObject.AddComponent<Animator>();
		Engine.Frame();
		water.GetComponentInChildren<CrocCtrl>().SendMessage("Jump");
		Assert.False(water.GetComponent<BoxCollider>().enabled);
		water.GetComponent<BoxCollider>().enabled = true;
		// The collider was turned back on by hand, so a second Jump leaving it on shows the
		// switch-off happens only the first time.
		water.GetComponentInChildren<CrocCtrl>().SendMessage("Jump");
		Assert.True(water.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void TapRemovesOnlyACoin()
	{
		Obj("GameController", 0, 0, "GameController").AddComponent<GameCtrl>();
		Obj("Player", 0, 0, "Player").AddComponent<DetectTapCtrl>();
		Camera();
		GameObject coin = Box(Obj("Coin", 0, 0, "coin")), rock = Box(Obj("Rock", 3, 0, "ground"));
		// With 48 screen pixels to a unit, as in Throw, x 544 is three units right of 400, which
		// is the rock. A tap there must remove nothing.
		Input.touches = new[] { new Touch(new Vector2(544, 240), TouchPhase.Began) };
		Engine.Run(0.1f);
		Assert.True(rock && coin);
		// Screen x 400 maps to world x 0, where the coin sits.
		Input.touches = new[] { new Touch(new Vector2(400, 240), TouchPhase.Began) };
		Engine.Frame();
		Assert.False(coin);
	}

	[Fact]
	public void SpawnersPutAnEnemyOnTheGroundBelowOrNone()
	{
		// The ground is centred at y -0.5 and is 1 high, so its top is at y 0, and being 20 wide
		// it spans x -10 to 10.
		Box(Obj("Ground", 0, -0.5f, "ground"), 20, 1);
		GameObject enemy = Engine.Prefab(Box(Obj("Enemy", 0, 0, "elephant")));
		// A fixed seed keeps any random choice the spawners make the same on every run.
		Random.InitState(1);
		// Each position gets both kinds of spawner, one unit apart. Only the pair at height 3
		// above the ground should produce enemies, at y 0; those 11 up and those past the ground's
		// end spawn none.
		foreach ((float x, float y) in new[] { (0f, 3f), (5f, 11f), (30f, 3f) })
		{
			Obj("Spawner", x, y).AddComponent<ModularSpawnEnemiesCtrl>().enemy = new[] { enemy };
			Obj("Spawner", x + 1, y).AddComponent<ModularSpawnEnemiesSpecialCtrl>().enemy = new[] { enemy };
		}
		Engine.Frame();
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0) }, Found("elephant"));
	}

	static Vector3[] Found(string tag)
	{
		var list = new System.Collections.Generic.List<Vector3>();
		GameObject g;
		// Each match is retagged "seen" so the next search finds another object, which ends the
		// loop. Matched objects keep the new tag afterwards.
		while ((g = GameObject.FindGameObjectWithTag(tag)) != null) { list.Add(g.transform.position); g.tag = "seen"; }
		return list.ToArray();
	}

	[Fact]
	public void NonModularSpawnerLogsTheGroundBelowEverySixSeconds()
	{
		Box(Obj("Ground", 0, -0.5f, "ground"), 20, 1);
		Obj("Spawner", 0, 3).AddComponent<NonModSpawnEnemiesCtrl>();
		Engine.Run(13);
		Assert.Equal(3, Debug.messages.Count(m => m == "ground"));
	}

	[Fact]
	public void SmokeGravityFollowsTheGroundNormalHalvedOnOneSide()
	{
		Box(Obj("Hill"), 2, 2).layer = 11;
		Box(Obj("Other", 1.5f, 0), 0.4f, 0.4f);
		ParticleSystem[] particles = new[] { 2f, -2f }.Select(x =>
		{
			GameObject smoke = Obj("Smoke", x, 0.5f);
			// The up vectors mirror each other across x 0, so the two smokes lean in opposite
			// directions.
			smoke.transform.up = new Vector3(x, 2, 0).normalized;
			smoke.AddComponent<smokeRotateCtrl>();
			return Obj("Particles", x, 0.5f, "Untagged", smoke).AddComponent<ParticleSystem>();
		}).ToArray();
		Engine.Frame();
		Assert.Equal(-0.5f, particles[0].gravityModifier);
		Assert.Equal(1f, particles[1].gravityModifier);
	}

	[Fact]
	public void FadeTextAndDelayedHideRunOnTime()
	{
		SpriteRenderer sprite = Obj("Sprite").AddComponent<SpriteRenderer>();
		sprite.gameObject.AddComponent<AlphaBlendDelay>();
		GameObject text = Obj("Text");
		text.AddComponent<TextMesh>();
		text.AddComponent<z_textCtrl>();
		GameObject group = Obj("Group");
		group.AddComponent<testDelayDeactive>();
		GameObject child = Obj("Child", 0, 0, "Untagged", group);
		child.SetActive(false);
		Engine.Frame();
		// After one frame the sprite is fully transparent, the text font is set to 30, and the
		// inactive child has been switched back on.
		Assert.Equal(0, sprite.color.a);
		Assert.Equal(30, text.GetComponent<TextMesh>().fontSize);
		Assert.True(child.activeSelf);
		Engine.Run(0.5f);
		Assert.True(text.transform.position.x > 0 && text.transform.position.y > 0 && text.transform.localScale.x > 1);
		Engine.Run(0.3f);
		Assert.False(text);
		Engine.Run(2.2f);
		// By 3 seconds in, the sprite's alpha has risen to about 0.098, and both group and child
		// are hidden.
		Assert.Equal(0.1f * 0.98f, sprite.color.a, 2);
		Assert.False(child.activeSelf || group.activeSelf);
	}

	[Fact]
	public void DraggedBallIsFlungAndReturns()
	{
		Camera();
		GameObject ball = Box(Obj("Ball"));
		Rigidbody body = ball.AddComponent<Rigidbody>();
		ball.AddComponent<testMouseDragVelocity>();
		// Presses at screen x, drags one unit right in half a second and lets go.
		void Throw(float x)
		{
			Input.mousePosition = new Vector3(x, 240, 0);
			Input.mouseHeld = true;
			Engine.Run(0.5f);
			Input.mousePosition += new Vector3(48, 0, 0);
			Input.mouseHeld = false;
			Engine.Frame();
		}
		Engine.Frame();
		Throw(400);
		// A one-unit drag over half a second leaves the ball moving at 40 on both x and z.
		Assert.Equal(40, body.velocity.x, 1);
		Assert.Equal(40, body.velocity.z, 1);
		// A second throw, three seconds on, of the ball where it flies next frame.
		Engine.Run(3);
		// The press lands on the screen x of where the ball will be after one more fixed step, at
		// 48 pixels per unit from the centre at 400, so the drag catches it.
		Throw(400 + 48 * (ball.transform.position.x + body.velocity.x * Time.fixedDeltaTime));
		Engine.Run(1);
		Assert.NotEqual(Vector3.zero, ball.transform.position);
		Engine.Run(3.1f);
		// After the last throw the ball settles back at the origin with no velocity.
		Assert.Equal(Vector3.zero, ball.transform.position);
		Assert.Equal(Vector3.zero, body.velocity);
	}

	[Fact]
	public void SwipesAcrossTheAxeAndTheElephantAreLogged()
	{
		Camera().AddComponent<testSwipe>();
		Box(Obj("Axe", 0, 0, "pirateAxe"));
		Box(Obj("Elephant", 0, 3, "elephant"));
		// The first swipe runs down at x 400 from y 300 to 180, across the axe at the screen
		// centre. The second runs across at y 384, which is 144 pixels or three units up, through
		// the elephant at y 3. Each touch phase gets its own frame.
		foreach ((Vector2 from, Vector2 to) in new[] { (new Vector2(400, 300), new Vector2(400, 180)), (new Vector2(300, 384), new Vector2(500, 384)) })
			foreach ((Vector2 at, TouchPhase phase) in new[] { (from, TouchPhase.Began), (to, TouchPhase.Moved), (to, TouchPhase.Ended) })
			{
				Input.touches = new[] { new Touch(at, phase) };
				Engine.Frame();
			}
		Assert.Equal(new[] { "left", "right" }, Debug.messages);
	}

	[Fact]
	public void CountedAndTimedLogsAndThePooledElephant()
	{
		GameObject g = Obj("Tests");
		g.AddComponent<testYield>();
		g.AddComponent<timeTest>();
		Engine.Run(10.1f);
		// Single-character messages are the counts 0 to 9. The longer ones are times that round to
		// 2 and 7 seconds.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => i.ToString()), Debug.messages.Where(m => m.Length == 1));
		Assert.Equal(new[] { 2f, 7f }, Debug.messages.Where(m => m.Length > 1).Select(m => (float)System.Math.Round(float.Parse(m))));

		// A pool named "Enemies" is created before spawning.
		new PathologicalGames.SpawnPool("Enemies");
		testtt spawner = g.AddComponent<testtt>();
		spawner.ele = Engine.Prefab(Obj("Elephant", 0, 0, "elephant"));
		spawner.SpawnEle();
		spawner.SpawnEleBack();
		Assert.Equal(new[] { new Vector3(20, 0, 0), new Vector3(20, 0, 52) }, Found("elephant"));
	}
}
