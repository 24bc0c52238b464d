// The level pieces of a mission along its path: the falling block over a pit, the moving block,
// the prop, the popup hint, the traps, water, sky and a particle emitter.
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
	public static class LevelPieces
	{
		/// <summary>
		/// Each call makes its own particle prefab, so no two pieces share one.
		/// </summary>
		static GameObject Particle()
		{
			GameObject particle = Make("Particle", Vector3.zero);
			particle.AddComponent<ParticleSystem>();
			EngineHost.MakePrefab(particle);
			return particle;
		}

		/// <summary>
		/// Adds one clip named "idle" of the given length, registered under the same name.
		/// </summary>
		static Animation Idle(GameObject go, float length)
		{
			Animation animation = go.AddComponent<Animation>();
			animation.AddClip(new AnimationClip("idle", length), "idle");
			return animation;
		}

		/// <summary>
		/// A falling block filling a 2.1-unit gap in the ground at x, over a pit floor 2.5 down.
		/// </summary>
		public static void Pit(float x)
		{
			// The floor spans x to x + 2.1 and y -4.5 to -2.5, matching the 2.1 gap MissionScene
			// leaves in the ground. Its tag makes it Terrain, like the ground.
			GameObject floor = Box("PitFloor", new Vector3(x + 1.05f, -3.5f, 0), new Vector3(2.1f, 2, 4));
			floor.tag = "Terrain";
			// Centered at y -0.5 and 1 tall, the block's top meets the ground top at y 0. At 2
			// wide it leaves 0.05 on each side of the gap, and being kinematic it is not pulled
			// down by gravity.
			GameObject block = Box("FallBlock", new Vector3(x + 1.05f, -0.5f, 0), new Vector3(2, 1, 4));
			block.AddComponent<Rigidbody>().isKinematic = true;
			block.AddComponent<ScriptFallBlock>().ParDown = Particle();
		}

		public static void MoveBlock(float x)
		{
			// It rests on the ground top (center 0.5, height 1) and is set to move along x from x
			// to pointEnd, 3 units on.
			GameObject block = Trigger("MoveBlock", new Vector3(x, 0.5f, 0), new Vector3(2, 1, 4));
			block.AddComponent<MeshRenderer>();
			ScriptMoveBlock move = block.AddComponent<ScriptMoveBlock>();
			move.horizontal = true;
			move.speed = 2;
			move.delay = 1;
			move.pointEnd = new Vector3(x + 3, 0.5f, 0);
		}

		/// <summary>
		/// The pieces go at fixed offsets from x: the prop at x, the hint area at x + 2, the two
		/// traps at x + 4 and x + 6, and the emitter at x + 8.
		/// </summary>
		public static void Others(float x)
		{
			GameObject prop = Trigger("Prop", new Vector3(x, 0.75f, 0), new Vector3(1, 1.5f, 1));
			prop.AddComponent<MeshRenderer>();
			Idle(prop, 1);
			ScriptPropBrake brake = prop.AddComponent<ScriptPropBrake>();
			brake.frameDown = 12;
			brake.parAtk = Particle();
			brake.sf_hit = Clip("prop hit");
			brake.sf_broken = Clip("prop broken");

			GameObject hint = Trigger("PopupArea", new Vector3(x + 2, 1.5f, 0), new Vector3(2, 3, 4));
			hint.AddComponent<ScriptCheckShowPopup>().popup = Label("PopupHint", new Vector3(x + 2, 3.5f, 0), "Watch out for traps!").transform;

			// Both traps sit at y 3 and z 3, above and behind the path at z 0.
			GameObject shake = Box("TrapShake", new Vector3(x + 4, 3, 3), new Vector3(1, 1, 1));
			Idle(shake, 2);
			shake.AddComponent<ScriptTrapShakeAndParticle>().parTrapDown = Particle();
			shake.AddComponent<ScriptTrapCollision>();

			GameObject ghost = Box("TrapGhost", new Vector3(x + 6, 3, 3), new Vector3(1, 1, 1));
			Idle(ghost, 2);
			ScripTrapParticleGhost particles = ghost.AddComponent<ScripTrapParticleGhost>();
			particles.frameAction = 10;
			particles.ParDown = Particle();
			// Two points under the ghost, one unit to its left and one to its right.
			particles.pointPar = new Transform[] {Make("GhostPoint0", ghost.transform.position + Vector3.left, ghost.transform).transform, Make("GhostPoint1", ghost.transform.position + Vector3.right, ghost.transform).transform};
			ghost.AddComponent<ScriptTrapCollision>();

			Make("Water", new Vector3(x, -6, 6)).AddComponent<ScriptWaterRatation>();
			Make("SkySphere", new Vector3(x, 0, 50)).AddComponent<ScriptSkySphereRotation>();
			GameObject emitter = Make("SetPar", new Vector3(x + 8, 1, 3));
			emitter.AddComponent<ParticleSystem>();
			SetPar setPar = emitter.AddComponent<SetPar>();
			// One child system and one rate, so Par and EmitRate line up index for index.
			setPar.Par = new ParticleSystem[] {Make("SetParChild", emitter.transform.position, emitter.transform).AddComponent<ParticleSystem>()};
			setPar.EmitRate = new float[] {5};
			setPar.intOldEmit = 10;
		}
	}
}
