/*
 * Rewrites specific unit blueprints and weapon prefabs, matching each one by its exact name and
 * changing its clothing, colours, movement, moves, weapon parts and stats in place.
 * ApplyUnitLoadout handles blueprints and ApplyWeaponEffects handles weapons. Almost every asset
 * comes from the shared two-level SLMALoader.SDic table, read by category and then by asset name;
 * a few come from ModLoader.MainBundle or the SLMA.UPool.MyPool pool. Components added to those
 * shared objects stay on them, so any unit or weapon that uses the same object carries them too.
 * Within a branch, pool entries are registered before they are looked up by key.
 */
using Landfall.TABS;
using UnityEngine;
using Chinesedynasties.Utilities;
using ChinesedynastiesD;
using System.Collections.Generic;

namespace Chinesedynasties.UnitLoadouts {
	/// <summary>
	/// A stateless static class. Everything it changes lives in the blueprints and weapons passed
	/// in, or in the shared SDic table, the mod bundle and the pool.
	/// </summary>
	public static class UnitLoadoutSetup {
		/// <summary>
		/// Runs a series of independent if blocks, not an else-if chain. Each block re-reads
		/// Entity.Name from DatabaseHelper.ReturnBlueprint(blueprint, 1) and compares it with a
		/// literal using exact, case-sensitive equality. A blueprint whose name matches none of the
		/// literals is left untouched. Each matching block overwrites whole arrays on the blueprint
		/// (m_props, m_propData, objectsToSpawnAsChildren, MovementComponents) rather than
		/// appending to them, so whatever the blueprint held before is discarded. Every SDic lookup
		/// is a double dictionary index followed by a cast, so a missing category or asset key
		/// throws KeyNotFoundException and stops the rest of the method.
		/// </summary>
		public static void ApplyUnitLoadout(UnitBlueprint blueprint, LandfallUnitDatabase db) {

			// The name literals are compared exactly as written, including the space inside "武圣
			// 关羽". A unit whose name differs even slightly falls through every branch.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "秦王") {
				// Replaces the movement list with a new list holding only a KeepRangedDistance
				// modifier, so any movement components the blueprint had before are dropped. The
				// 后羿, 道士 and 道长 branches do the same.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).MovementComponents = new System.Collections.Generic.List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent>() { new Landfall.TABS.AI.Components.Modifiers.KeepRangedDistance() { } };
				// Built as a list and converted with ToArray at the end. The order of the adds
				// matters because the props array and the propData array below are written in
				// matching order.
				List<GameObject> props = new List<GameObject>();
				// Shifts the hat asset's local position by 0.5 down and 0.5 back before it is
				// loaded again and added as the first prop. The change is made directly on the
				// loaded asset's transform, not on an instance of it.
				ModLoader.MainBundle.LoadAsset<GameObject>("秦王帽").transform.localPosition += new Vector3(0, -0.5f, -0.5f);
				// Loads the same bundle asset a second time by name. The result becomes props[0],
				// which is paired with the first propData entry below.
				props.Add(ModLoader.MainBundle.LoadAsset<GameObject>("秦王帽"));
				// From here on every prop is looked up in SDic: the outer key "clothes" selects
				// the category and the inner key names the asset. The object result is cast to
				// GameObject, which throws InvalidCastException if the stored value is some other
				// type.
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Clothing001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_doboktop001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["BaggyPants001"]);
				// Tribal_Beard001 is added twice, at index 4 and index 5. The matching propData
				// entries give the two copies different offsets and scales, so they do not sit in
				// exactly the same place.
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Tribal_Beard001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Tribal_Beard001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["mongolian_moustache_001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_gauntlet_pants001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Shoes001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_skirt001"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["witchdoctorponcho000"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Pirate_Coat001"]);
				// Ancient_Minotaur_Belt also appears twice, as the last two props. Its two
				// propData entries use different offsets and scales, including a negative y scale
				// on the first.
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Ancient_Minotaur_Belt"]);
				props.Add((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Ancient_Minotaur_Belt"]);
				// Gives this blueprint 14 props. The propData array built next also has 14
				// entries, written in the same order.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = props.ToArray();

				// Each entry's m_colors array is paired with an m_isTeamColor array of the same
				// length, and every flag here is false. Fields that an entry does not set keep
				// whatever defaults PropItemData gives them.
				List<PropItemData> propData = new List<PropItemData>();
				// The first entry pairs with the hat loaded from the bundle and sets only a small
				// downward offset of 0.08. This comes on top of the shift already applied to the
				// asset's own transform.
				propData.Add(new PropItemData() { m_positionOffset = new Vector3(0, -0.08f, 0), });

				propData.Add(new PropItemData() { m_positionOffset = new Vector3(0, 0.017569423f, 0.35482168f), m_scale = new Vector3(0.54834896f, 1.0879788f, 0.74630135f), m_colors = new int[]{ 49, 13}, m_isTeamColor = new bool[]{ false, false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 49, 49, 49}, m_isTeamColor = new bool[]{ false, false, false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 49, 49}, m_isTeamColor = new bool[]{ false, false} });
				propData.Add(new PropItemData() { m_scale = new Vector3(0.7375822f, 1, 0.5176348f), m_colors = new int[]{ 47}, m_isTeamColor = new bool[]{ false} });
				// This entry belongs to the second Tribal_Beard001. Its x offset of 0.003 and x
				// scale of -0.75 set it apart from the first copy, whose x scale is 0.7375822.
				propData.Add(new PropItemData() { m_positionOffset = new Vector3(0.003f, 0, 0), m_scale = new Vector3(-0.75f, 1, 0.52f), m_colors = new int[]{ 47}, m_isTeamColor = new bool[]{ false} });
				propData.Add(new PropItemData() { m_positionOffset = new Vector3(0, -0.041083217f, 0), m_scale = new Vector3(1f, 0.7375822f, 1.001519f), m_colors = new int[]{ 47}, m_isTeamColor = new bool[]{ false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 49, 49, 13}, m_isTeamColor = new bool[]{ false, false, false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 6, 13}, m_isTeamColor = new bool[]{ false, false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 49, 49, 13}, m_isTeamColor = new bool[]{ false, false, false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 49, 49}, m_isTeamColor = new bool[]{ false, false} });
				propData.Add(new PropItemData() { m_colors = new int[]{ 49, 49, 49}, m_isTeamColor = new bool[]{ false, false, false} });
				propData.Add(new PropItemData() { m_positionOffset = new Vector3(0, 0.07331562f, 0.07331562f), m_scale = new Vector3(0.34f, -0.24927312f, 0.32258928f), m_colors = new int[]{ 49, 13, 64}, m_isTeamColor = new bool[]{ false, false, false} });
				propData.Add(new PropItemData() { m_positionOffset = new Vector3(0, 0.0439893f, 0.07f), m_scale = new Vector3(0.34f, 0.25f, 0.32f), m_colors = new int[]{ 49, 13, 64}, m_isTeamColor = new bool[]{ false, false, false} });
				// Assigned after m_props. Both arrays are replaced wholesale, so this branch fully
				// controls the look of the blueprint.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = propData.ToArray();

			}

			// This branch sets no propData. Whatever m_propData the blueprint already holds stays
			// in place next to the eight new props.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "孙悟空") {
				// Replaces the blueprint's spawned-child list with eleven entries from the "moves"
				// category of SDic, each cast to GameObject. A missing key throws before the array
				// is assigned.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).objectsToSpawnAsChildren = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["MonkeyTail"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["BlockShogun"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Shogun_Dodge"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Block_Samuraigiant"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["SwordArtParry"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["BlockAlways"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Jarl_Enrage"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Dodge"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Jester_Kick"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Block_Thor"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Shogun_Slash"] };
				// Reads the array just assigned and adds a MoveChildMarker to each move object.
				// These objects are the shared SDic entries, so the marker stays on them for any
				// other blueprint that lists the same moves. Each run of this branch adds another
				// MoveChildMarker, because AddComponent adds a new component on every call.
				foreach (var child in DatabaseHelper.ReturnBlueprint(blueprint, 1).objectsToSpawnAsChildren)
					child.AddComponent<MoveChildMarker>();
				// Eight clothing props with no matching propData. The same eight SDic objects then
				// each get a monkey component added directly to them.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_MonkeyKing_Head"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_ShoulderPad001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_ShoulderPad002"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Pants002"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Good_TimeNinjaShoes001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["pirate_Queen_armbands001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Ancient_ChestArmor001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["SpawnEyes_DarkPeasant"] };
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_MonkeyKing_Head"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_ShoulderPad001"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_ShoulderPad002"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Pants002"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Good_TimeNinjaShoes001"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["pirate_Queen_armbands001"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Ancient_ChestArmor001"]).AddComponent<monkey>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["SpawnEyes_DarkPeasant"]).AddComponent<monkey>();
			}

			// Registers three pooled objects under the keys "悟空2", "悟空3" and "悟空4". Each one
			// starts from an explosion in SDic and is passed the flag true. These keys are looked
			// up again at the end of the branch, so the registrations must stay ahead of those
			// lookups.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "孙行者") {
				// GetComponentInChildren returns the first Explosion found, checking the object
				// itself before its children. If no Explosion exists, the property writes that
				// follow throw NullReferenceException. All three explosions get the same values:
				// radius 3, force 13 and damage 13.
				GameObject smiteExplosion = SLMA.UPool.MyPool.AddObject("悟空2", (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["E_MagicMissileSmite"], true);
				smiteExplosion.GetComponentInChildren<Explosion>().radius = 3;
				smiteExplosion.GetComponentInChildren<Explosion>().force = 13;
				smiteExplosion.GetComponentInChildren<Explosion>().damage = 13;
				// Multiplies the existing scale rather than setting it, so a scale of (1, 1, 1)
				// becomes (3, 3, 3). If this branch runs again on the same object, the scale grows
				// by another factor of three.
				smiteExplosion.transform.localScale *= 3;
				// Uses the same steps as the smite explosion above. The source here is the
				// "explosions" category, not the "moves" entry that the 武圣 关羽 branch reads under a
				// similar key.
				GameObject crescentExplosion = SLMA.UPool.MyPool.AddObject("悟空3", (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["E_CrescentExplosion"], true);
				crescentExplosion.GetComponentInChildren<Explosion>().radius = 3;
				crescentExplosion.GetComponentInChildren<Explosion>().force = 13;
				crescentExplosion.GetComponentInChildren<Explosion>().damage = 13;
				crescentExplosion.transform.localScale *= 3;
				// This reads "Superboxer_DodgPunch" from the "explosions" category. The 武圣 关羽
				// branch reads the same name from "moves", which is a separate inner dictionary
				// and may hold a different object.
				GameObject punchExplosion = SLMA.UPool.MyPool.AddObject("悟空4", (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["Superboxer_DodgPunch"], true);
				punchExplosion.GetComponentInChildren<Explosion>().radius = 3;
				punchExplosion.GetComponentInChildren<Explosion>().force = 13;
				punchExplosion.GetComponentInChildren<Explosion>().damage = 13;
				punchExplosion.transform.localScale *= 3;
				// Five props: a headpiece loaded by name from the mod bundle, followed by four
				// SDic clothing items. No propData is set, so the existing m_propData stays.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { ModLoader.MainBundle.LoadAsset<GameObject>("金箍"), (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Shirt005"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_redjade_skirt001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_LegWrap001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_chukonu_shoes001"] };
				// Gets the blueprint's right-hand weapon object, which is changed in place rather
				// than copied.
				GameObject rightWeapon = DatabaseHelper.ReturnBlueprint(blueprint, 1).RightWeapon;
				// Each AddComponent call adds a separate MeleeWeaponSpawn, so the weapon ends up
				// with three of them, one for each pooled explosion. Each objectToSpawn is fetched
				// from the pool by the key registered earlier in this branch.
				rightWeapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = SLMA.UPool.MyPool.GetObject("悟空2");
				rightWeapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = SLMA.UPool.MyPool.GetObject("悟空3");
				rightWeapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = SLMA.UPool.MyPool.GetObject("悟空4");
			}

			// Gives the unit a ranged-distance movement rule, twelve clothing props and twelve
			// propData entries written in the same order. It then adds a light to the object
			// spawned by its ranged weapon.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "后羿") {
				DatabaseHelper.ReturnBlueprint(blueprint, 1).MovementComponents = new System.Collections.Generic.List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent>() { new Landfall.TABS.AI.Components.Modifiers.KeepRangedDistance() { } };
				// Twelve SDic clothing props. The array literal order must match the propData
				// literal that follows.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] {
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_gauntlet_shoulders001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Good_TimeNinjaTorso001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_gauntlet_glove001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_skirt001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Cp_good_cleric_legguards001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["ElvisBoots001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["GladiatorSleeve001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Crusader_Knight_ShoulderPad"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["legacy_superboxer_armwraps001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["legacy_pharao_Upperwristband001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["icemage_hair001"],
		(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["spooky_horns001"]};
				// Twelve entries, one for each prop in order. The colour lists vary in length from
				// one to four values, each matched by an m_isTeamColor array of the same length.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
		new PropItemData() { m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 49, 40, 64 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 49, 6, 64 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 64, 64, 49, 40 }, m_isTeamColor = new bool[]{ false, false, false, false } },
		new PropItemData() { m_colors = new int[]{ 64, 40 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 64, 40, 49 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 64, 64 }, m_scale = new Vector3(0.7067369f, 0.88269484f, 0.7067369f), m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 49 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 49 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ -1, 64 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 64 }, m_positionOffset = new Vector3(0.005f, -0.04108286f, 0.0029064417f), m_scale = new Vector3(-0.46631426f, 0.34015846f, -0.6480846f), m_isTeamColor = new bool[]{ false } }, };

				// Gets the RangeWeapon on the right weapon, then adds a Light to the object it
				// spawns, not to the weapon itself. A missing RangeWeapon or a null ObjectToSpawn
				// throws here. ApplyWeaponEffects also adds a ProjectileHitSpawn to the
				// ObjectToSpawn of a weapon named "后羿弓".
				Light light = DatabaseHelper.ReturnBlueprint(blueprint, 1).RightWeapon.GetComponent<RangeWeapon>().ObjectToSpawn.AddComponent<Light>();
				// Sets the colour with all three channels at 20. Color's alpha is 1 when only
				// three components are given.
				light.color = new Color(20, 20, 20);
				// Scales the new light's own range rather than setting a fixed value. With Unity's
				// default range of 10, the result is 150.
				light.range = light.range * 15;
			}

			// Replaces the props with a long list that repeats several items: DadHair001 and
			// StarBoyHat001 appear twice each, and spooky_skullskull001 appears five times. Each
			// repeat is positioned by its own propData entry.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "财神") {
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_gauntlet_pants001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Shoes001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_shinguard_001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_glaive_shoes001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["icemage_dress001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Vest001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["misc_egyptiancollar002"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["mongolian_moustache_002"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Tribal_Helmet001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Horn001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["SpawnEyes_DarkPeasant"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["DadHair001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Viking_Helmet09"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["StarBoyHat001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["StarBoyHat001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["DadHair001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_smitepriest_hat001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["spooky_skullskull001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["spooky_skullskull001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["spooky_skullskull001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["spooky_skullskull001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["spooky_skullskull001"] };
				// Entries carry their own offsets and scales so that repeated items land in
				// different places. For example, the spooky_skullskull001 entries near the end use
				// x offsets of 0.24 and -0.24 and z scales of 0.2 and -0.2.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
		new PropItemData() { m_colors = new int[]{ 6, 6, 64 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 6, 64 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_scale = new Vector3(1, 1.0322322f, 1), m_colors = new int[]{ 6, 6 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 6, 64 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 6, 6, 64, 64, 6 }, m_isTeamColor = new bool[]{ false, false, false, false, false } },
		new PropItemData() { m_colors = new int[]{ 64, 6 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_positionOffset = new Vector3(0, 0.05865264f, 0), m_scale = new Vector3(0.59233844f, 0.8562748f, 0.8782696f), m_colors = new int[]{ 64, 64, 64, 64, 64, 64, 64, 64 }, m_isTeamColor = new bool[]{ false, false, false, false, false, false, false, false } },
		new PropItemData() { m_colors = new int[]{ 47 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0.003f, -0.195f, 0.06f), m_scale = new Vector3(-0.245f, -0.44f, -0.09821683f), m_colors = new int[]{ 47 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0, -0.014663041f, 0.0439893f), m_scale = new Vector3(0.45165104f, -0.09821683f, 0.29768795f), m_colors = new int[]{ 47, 47 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_positionOffset = new Vector3(0, -0.014663041f, 0), m_scale = new Vector3(0.7f, 0.7f, 1.0234058f), m_colors = new int[]{ 41, 47, 41, 47 }, m_isTeamColor = new bool[]{ false, false, false, false } },
		new PropItemData() { m_positionOffset = new Vector3(-0.005f, -0.04398924f, -0.014662921f), m_scale = new Vector3(0.9794166f, 0.69348544f, 0.869443f), m_colors = new int[]{ 47 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0, 0.061558843f, 0), m_scale = new Vector3(0.7375822f, 0.4296563f, 0.7155874f), m_colors = new int[]{ 6, 6, 64 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_positionOffset = new Vector3(0.07033765f, -0.061630487f, 0), m_scale = new Vector3(-0.230293f, -0.29627714f, -0.12031913f), m_colors = new int[]{ 47, 47 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_positionOffset = new Vector3(-0.07f, -0.06f, -0.002977848f), m_scale = new Vector3(0.17f, -0.3f, -0.12f), m_colors = new int[]{ 47, 47 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_positionOffset = new Vector3(0.011685014f, -0.04f, -0.01f), m_scale = new Vector3(-0.98f, 0.69f, 0.87f), m_colors = new int[]{ 47 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0, -0.011756778f, 0), m_scale = new Vector3(1f, 0.5836191f, 1.0455081f), m_colors = new int[]{ 64, 64, 6 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_positionOffset = new Vector3(0.24f, 0f, -0.02f), m_scale = new Vector3(0.5f, 0.5f, 0.2f), m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0.24f, 0f, -0.01f), m_scale = new Vector3(0.5f, 0.5f, -0.2f), m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(-0.24f, 0f, -0.01f), m_scale = new Vector3(0.5f, 0.5f, -0.2f), m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0.0f, -0.03f, -0.11439878f), m_scale = new Vector3(0.86955065f, 1.0f, 0.1437253f), m_colors = new int[]{ 6 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0.0f, -0.026419938f, -0.11f), m_scale = new Vector3(0.87f, 1.0f, -0.14f), m_colors = new int[]{ 6 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0, 0.017569423f, 0.09088516f), m_scale = new Vector3(0.15f, -0.15f, 0.055746257f), m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_positionOffset = new Vector3(0.002f, 0.016f, 0.09f), m_scale = new Vector3(-0.15f, -0.15f, 0.06f), m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } }, };
			}

			// Sets fourteen props and fourteen matching propData entries. It then tags one shared
			// move and replaces the unit's spawned moves with five entries from the "moves"
			// category.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "武圣 关羽") {
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_chukonu_hair001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["evil_cleric_beard_001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_redjade_torso001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Belt002"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Ancient_Cape001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_hwacha_pants001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Pirate_Hat005"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Western_ballnchain_hat001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Scarf001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_redjade_torso002"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Farmer_Pants001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_LegArmor001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Medieval_Archer_Wrist001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Halloween_Archer_Glove002"] };
				// One entry for each of the fourteen props, in the same order. Most colour values
				// here are 19, with a few entries using 6, 47, 64 and 67.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
		new PropItemData() { m_colors = new int[]{ 19, 19 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 47, 47 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 67, 19, 64, 19 }, m_isTeamColor = new bool[]{ false, false, false, false } },
		new PropItemData() { m_colors = new int[]{ 19 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 6, 64 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 19 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 19 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 19, 19 }, m_isTeamColor = new bool[]{ false, false } },
		new PropItemData() { m_colors = new int[]{ 6 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 19, 19, 64 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 19, 19, 47 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 19, 64, 19 }, m_isTeamColor = new bool[]{ false, false, false } },
		new PropItemData() { m_colors = new int[]{ 19 }, m_isTeamColor = new bool[]{ false } },
		new PropItemData() { m_colors = new int[]{ 64 }, m_isTeamColor = new bool[]{ false } }, };
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Superboxer_DodgPunch"]).AddComponent<ExplosionTint>();
				// The tint component was added to the shared "Superboxer_DodgPunch" move object
				// just before this array is built. Its appearance in this list therefore carries
				// that component, and so does any other blueprint that lists the same move.
				// Move_RedJade_Tornado, JumpKick_RedJade_L, Dodge and BlockAlways are also listed
				// by the 道士 and 道长 branches.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).objectsToSpawnAsChildren = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_RedJade_Tornado"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["JumpKick_RedJade_L"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Dodge"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Superboxer_DodgPunch"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["BlockAlways"] };
			}


			// This branch also replaces the right weapon with the SDic "Gladius", sets its colour
			// data, and switches off two-handed holding, keeping the field name spelled as the
			// blueprint type defines it.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "兵马俑") {
				// Assigns the shared SDic weapon object itself, so later changes to this
				// blueprint's RightWeapon also affect the "weapons" entry in SDic.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).RightWeapon = (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["weapons"]["Gladius"];
				// Four colour slots, all 51 and none team-coloured, for the newly assigned weapon.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).RightWeaponData = new PropItemData() { m_colors = new int[]{ 51, 51, 51, 51 }, m_isTeamColor = new bool[]{ false, false, false, false } };
				DatabaseHelper.ReturnBlueprint(blueprint, 1).holdinigWithTwoHands = false;
				// Eleven props, with eleven matching propData entries that use the colour 51
				// throughout.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] {
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Hair006"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Balaklava001"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Armor002"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Belt003"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_chukonu_shirt001"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Pants003"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["good_gauntlet_glove001"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_redjade_shoes001"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_ShoulderPad001"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["mongolian_moustache_001"],
				(GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["ScarecrowMask"]};
				// One entry for each of the eleven props, in the same order. Only the number of
				// colour slots changes from entry to entry.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
				new PropItemData() { m_colors = new int[]{ 51, 51 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 51 }, m_isTeamColor = new bool[]{ false } },
				new PropItemData() { m_colors = new int[]{ 51, 51 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 51 }, m_isTeamColor = new bool[]{ false } },
				new PropItemData() { m_colors = new int[]{ 51, 51, 51, 51 }, m_isTeamColor = new bool[]{ false, false, false, false } },
				new PropItemData() { m_colors = new int[]{ 51, 51 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 51 }, m_isTeamColor = new bool[]{ false } },
				new PropItemData() { m_colors = new int[]{ 51, 51 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 51, 51, 51 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 51 }, m_isTeamColor = new bool[]{ false } },
				new PropItemData() { m_colors = new int[]{ 51, 51, 51 }, m_isTeamColor = new bool[]{ false, false, false } }, };
				// Writes the string "six" to the Unity console at error level every time this
				// branch runs.
				UnityEngine.Debug.LogError("six");
				// Adds UnitReviver and then LastStand to the blueprint's UnitBase object. Any
				// other blueprint that uses the same UnitBase object gets them too, and every call
				// adds another copy of each.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).UnitBase.AddComponent<UnitReviver>();
				DatabaseHelper.ReturnBlueprint(blueprint, 1).UnitBase.AddComponent<LastStand>();
			}


			// Sets mass to a multiplier of 5 and damage to a multiplier of 2.86, then gives the
			// unit four props with four matching propData entries.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "圣僧侣") {
				DatabaseHelper.ReturnBlueprint(blueprint, 1).massMultiplier = 5;
				DatabaseHelper.ReturnBlueprint(blueprint, 1).damageMultiplier = 2.86f;
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Hat001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Necklace"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_hwacha_shirt001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Shoes003"] };
				// Entries are in prop order. The colour value -1 is passed through exactly as
				// written.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
				new PropItemData() { m_colors = new int[]{ -1, 49, -1 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 62 }, m_isTeamColor = new bool[]{ false } },
				new PropItemData() { m_colors = new int[]{ 49, 40, 40 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ -1, -1 }, m_isTeamColor = new bool[]{ false, false } }, };
			}

			// Uses the same damage multiplier as 圣僧侣. It also adds ranged-distance movement, eight
			// props with matching propData, and five spawned moves, two of which receive extra
			// components first.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "道士") {
				DatabaseHelper.ReturnBlueprint(blueprint, 1).damageMultiplier = 2.86f;
				DatabaseHelper.ReturnBlueprint(blueprint, 1).MovementComponents = new System.Collections.Generic.List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent>() { new Landfall.TABS.AI.Components.Modifiers.KeepRangedDistance() { } };
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_hwacha_hair001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Hair006"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_hwacha_shirt001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_doboktop001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["WrappingPants001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_redjade_shoes001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Clothing001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Pants002"] };
				// Eight entries, one for each prop in order. The props and colour lists match the
				// first eight of the 道长 branch, except that 道长 inserts mongolian_moustache_001 and
				// its entry before the last prop.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
				new PropItemData() { m_colors = new int[]{ 47, 47, 40 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 47 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 47, 40, 40 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 40, -1 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 47, 40 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 47 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 47 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 40 }, m_isTeamColor = new bool[]{ false, false } }, };
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_RedJade_Tornado"]).AddComponent<SpawnAmplifier>();
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Vacuumtaunt other"]).AddComponent<DaoistEnhancer>();
				// Both tagged moves come first in this list. SpawnAmplifier stays on the shared
				// Move_RedJade_Tornado object, so the 武圣 关羽 and 道长 branches, which also list that
				// move, get it after this branch has run. The key "Move_Vacuumtaunt other"
				// includes a space and must match the SDic entry exactly.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).objectsToSpawnAsChildren = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_RedJade_Tornado"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Vacuumtaunt other"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["JumpKick_RedJade_L"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Dodge"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["BlockAlways"] };
			}

			// Mirrors the 道士 branch with one extra moustache prop, no damage multiplier, and a
			// move list that swaps the vacuum taunt for Move_Firestorm and adds Hover.
			if (DatabaseHelper.ReturnBlueprint(blueprint, 1).Entity.Name == "道长") {
				DatabaseHelper.ReturnBlueprint(blueprint, 1).MovementComponents = new System.Collections.Generic.List<Landfall.TABS.AI.Components.Modifiers.IMovementComponent>() { new Landfall.TABS.AI.Components.Modifiers.KeepRangedDistance() { } };
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_props = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_hwacha_hair001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Hair006"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_hwacha_shirt001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_doboktop001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["WrappingPants001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["asia_redjade_shoes001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Clothing001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["mongolian_moustache_001"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["clothes"]["Asia_Pants002"] };
				// Nine entries, one for each prop. The eighth entry, with the single colour 47,
				// belongs to the inserted mongolian_moustache_001.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).m_propData = new PropItemData[] {
				new PropItemData() { m_colors = new int[]{ 47, 47, 40 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 47 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 47, 40, 40 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 40, -1 }, m_isTeamColor = new bool[]{ false, false, false } },
				new PropItemData() { m_colors = new int[]{ 47, 40 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 47 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 40, 47 }, m_isTeamColor = new bool[]{ false, false } },
				new PropItemData() { m_colors = new int[]{ 47 }, m_isTeamColor = new bool[]{ false } },
				new PropItemData() { m_colors = new int[]{ 40, 40 }, m_isTeamColor = new bool[]{ false, false } }, };
				((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Firestorm"]).AddComponent<DaoistMasterBlast>();
				// Move_Firestorm was given a DaoistMasterBlast component just before this array is
				// built, and it keeps that component for any other blueprint that lists it.
				DatabaseHelper.ReturnBlueprint(blueprint, 1).objectsToSpawnAsChildren = new GameObject[] { (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_RedJade_Tornado"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Move_Firestorm"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["JumpKick_RedJade_L"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Dodge"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["Hover"], (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["moves"]["BlockAlways"] };
			}
		}

		/// <summary>
		/// Compares the weapon's name with fixed literals using exact equality, so an object whose
		/// name has gained a suffix such as "(Clone)" matches none of them. Several independent if
		/// blocks can in principle match the same weapon; each one adds components to it or to
		/// objects it refers to.
		/// </summary>
		public static void ApplyWeaponEffects(UnityEngine.GameObject weapon, LandfallUnitDatabase db) {
			// Adds a ProjectileHitSpawn to the projectile object that the bow spawns, not to the
			// bow itself. It wraps the "E_Explosion_MGL" explosion from SDic in a new
			// ObjectToSpawn. A missing RangeWeapon or a null ObjectToSpawn throws.
			if (weapon.name == "后羿弓")
				weapon.GetComponent<RangeWeapon>().ObjectToSpawn.AddComponent<ProjectileHitSpawn>().objectToSpawn = new ObjectToSpawn() { objectToSpawn = (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["E_Explosion_MGL"] };
			// Adds a 瘫痪 component, then a MeleeWeaponDissarm component that is explicitly enabled.
			if (weapon.name == "SLSG") {
				weapon.AddComponent<瘫痪>();
				weapon.AddComponent<MeleeWeaponDissarm>().enabled = true;
			}
			// Adds a Grow component to the weapon.
			if (weapon.name == "元宝") {
				weapon.AddComponent<Grow>();
			}
			// Adds an EnemyConverter component, then points every AddObjectEffect under the weapon
			// at a long-lasting flag effect taken from SDic.
			if (weapon.name == "金钱风暴") {
				weapon.AddComponent<EnemyConverter>();
				// This is the shared "effects" entry, so the change below applies to every user of
				// E_Leg_Flag_Stay, not only to this weapon.
				GameObject flagEffect = (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["effects"]["E_Leg_Flag_Stay"];
				// Multiplies the stored time in place rather than setting it, so a time of 1
				// becomes 99999. Each further call for this weapon name multiplies it by 99999
				// again.
				flagEffect.GetComponent<Landfall.TABS.UnitDontWalkFor>().time *= 99999;
				// GetComponentsInChildren with no argument includes the weapon itself but skips
				// inactive children. Each AddObjectEffect found has its EffectPrefab replaced with
				// the flag's UnitEffectBase, which is null if the flag has no such component.
				foreach (var effect in weapon.GetComponentsInChildren<AddObjectEffect>())
					effect.EffectPrefab = flagEffect.GetComponent<Landfall.TABS.UnitEffectBase>();
			}
			// Adds a ConvertUnitEffect component to the weapon.
			if (weapon.name == "JJ")
				weapon.AddComponent<ConvertUnitEffect>();

			// Adds a MeleeWeaponSpawn that spawns the SDic tornado explosion, then sets both the
			// internal cooldown and the internal counter of the weapon's MeleeWeapon to 3. A
			// weapon without a MeleeWeapon throws on either assignment.
			if (weapon.name == "道士扇") {
				weapon.AddComponent<MeleeWeaponSpawn>().objectToSpawn = (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["E_RedJade_Tornado_Gameplay_VB"];
				weapon.GetComponent<MeleeWeapon>().internalCooldown = 3;
				weapon.GetComponent<MeleeWeapon>().internalCounter = 3;
			}
		}

	}
}
