/*
 * Two Unity components recolour and retune the props and child effects spawned on one particular
 * unit. Each runs once in Start, reads the Unit on its root object, and does nothing unless that
 * unit's blueprint entity name equals a fixed string. monkey finds its own position in the
 * blueprint's prop list by matching its clone name, then picks a colour scheme by that position.
 * MoveChildMarker rescales every particle system below it, tints a trail material and swaps the
 * effect prefab of each AddObjectEffect below it. The two share no state.
 */
using UnityEngine;
using System.Collections.Generic;
using Landfall.TABS;


namespace ChinesedynastiesD
{


	public class monkey : MonoBehaviour
	{
		/// <summary>
		/// Position of this prop in the blueprint's m_props array. It stays 0 when no prop name
		/// matches, so an unmatched object gets the index 0 colour scheme.
		/// </summary>
		public int index = 0;
		void Start()
		{
			// Throws if the root has no Unit component, because the blueprint is read without a
			// null check.
			if (transform.root.gameObject.GetComponent<Unit>().unitBlueprint.Entity.Name != "孙悟空") return;

			GameObject[] _Props = base.gameObject.transform.root.gameObject.GetComponent<Unit>().unitBlueprint.m_props;
			List<GameObject> list = new List<GameObject>();
			for (int i = 0; i < _Props.Length; i++)
			{
				list.Add(_Props[i]);
			}
			for (int i = 0; i < list.Count; i++)
			{
				// Spawned copies carry Unity's "(Clone)" suffix, so a prefab named Hat matches an
				// instance named Hat(Clone). If several entries match, the last one wins, and
				// IndexOf returns the first slot holding that same prefab.
				if (base.gameObject.name == list[i].name + "(Clone)")
				{
					index = list.IndexOf(list[i]);
				}
			}

			if (index == 0)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					// Reading materials gives this renderer its own material instances, so the
					// colour changes do not reach other objects that share the asset.
					Material[] _Materials = renderer.materials;
					// Only the first three material slots are coloured, and any later slots keep
					// their colours.
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(0.74f, 0.55f, 0f);
						}
						if (i == 1)
						{
							_Materials[i].color = new Color(0.74f, 0.55f, 0f);
						}
						if (i == 2)
						{
							_Materials[i].color = new Color(0.74f, 0.55f, 0f);
						}
					}
				}
			}
			// Index 1 and index 2 apply the same white and black pair, and slot 0 gets components
			// of 1.1.
			if (index == 1)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(1.1f, 1.1f, 1.1f);
						}
						if (i == 1)
						{
							_Materials[i].color = new Color(0f, 0f, 0f);
						}
					}
				}
			}
			if (index == 2)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(1.1f, 1.1f, 1.1f);
						}
						if (i == 1)
						{
							_Materials[i].color = new Color(0f, 0f, 0f);
						}
					}
				}
			}
			if (index == 3)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(0f, 0f, 0f);
						}
						if (i == 1)
						{
							_Materials[i].color = new Color(1.1f, 1.1f, 1.1f);
						}
					}
				}
			}
			if (index == 4)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(0f, 0f, 0f);
						}
						if (i == 1)
						{
							_Materials[i].color = new Color(1.1f, 1.1f, 1.1f);
						}
					}
				}
			}
			if (index == 5)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(0f, 0f, 0f);
						}

					}
				}
			}
			// Slot 1 is left as it is here, so only slots 0 and 2 change. Props at index 8 or
			// above match no branch and keep their materials.
			if (index == 6)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(1f, 0.84f, 0f);
						}
						if (i == 2)
						{
							_Materials[i].color = new Color(1.1f, 1.1f, 1.1f);
						}
					}
				}
			}
			if (index == 7)
			{
				foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
				{
					Material[] _Materials = renderer.materials;
					for (int i = 0; i < _Materials.Length; i++)
					{
						if (i == 0)
						{
							_Materials[i].color = new Color(1.2f, 1.176f, 0f);
						}
						if (i == 2)
						{
							_Materials[i].color = new Color(1.2f, 1.176f, 0f);
						}
					}
				}
			}
		}
	}
	public class MoveChildMarker : MonoBehaviour
	{

		public int index = 0;

		void Start()
		{
			if (transform.root.gameObject.GetComponent<Unit>().unitBlueprint.Entity.Name != "孙悟空") return;
			GameObject[] objectsToSpawnAsChildren = base.gameObject.transform.root.gameObject.GetComponent<Unit>().unitBlueprint.objectsToSpawnAsChildren;

			List<GameObject> list = new List<GameObject>();
			for (int i = 0; i < objectsToSpawnAsChildren.Length; i++)
			{
				list.Add(objectsToSpawnAsChildren[i]);
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (base.gameObject.name == list[i].name + "(Clone)")
				{
					int index = list.IndexOf(list[i]);
				}
			}

			// Each particle system has its gravity modifier lowered by 1, so a modifier of 0
			// becomes -1 and pulls the opposite way. Lifetime is tripled, start size quadrupled
			// and start speed multiplied by 3.5.
			ParticleSystem[] _Particle = gameObject.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < _Particle.Length; i++)
			{
				_Particle[i].gravityModifier -= 1f;
				_Particle[i].startLifetime *= 3f;
				_Particle[i].startSize *= 4f;
				_Particle[i].startSpeed *= 3.5f;
				_Particle[i].emissionRate *= 1f;
			}
			// Only the first ParticleSystemRenderer found is tinted. If there is none, or it has
			// no trail material, this line throws.
			gameObject.GetComponentInChildren<ParticleSystemRenderer>().trailMaterial.color = new Color(2.6f, 2.1f, 0.7f);
			// The cast throws if the stored table entry is not a GameObject.
			foreach (AddObjectEffect renderer in gameObject.GetComponentsInChildren<AddObjectEffect>())
			{

				// Every AddObjectEffect under this object now applies the effect of the prefab stored
				// under "3_E_Dragonfire" in the loader's "effects" table.
				renderer.EffectPrefab = ((GameObject)SLMALoader.SDic["effects"]["3_E_Dragonfire"]).GetComponent<UnitEffectBase>();
			}

		}
	}
}
