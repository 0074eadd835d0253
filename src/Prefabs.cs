/*
 * Builds a prefab from its "Prefabs/..." path. The key after the prefix is matched in a fixed
 * order against the named UI groups, then against the Constans enemy, bullet and spell tables, the
 * building keys and the marker sprites. The matching branch adds its components, sprites and wired
 * fields. For any other key, Build returns null. The object, button, label and wiring helpers come
 * from Scenes. Building shooters load their bullet prefab through Resources.Load by path, as the
 * game code does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs that Resources.Load finds under "Prefabs/", one per path, built in code as the editor
/// would have saved them; the art is blank named placeholders.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// The bullet each attacking building fires; the support building fires none.
    /// </summary>
    private static readonly Dictionary<string, string> BULLETS = new Dictionary<string, string>()
    {
        {Constans.BUILDING_ARCHER_KEY, Constans.BULLET_1_KEY},
        {Constans.BUILDING_ARCHER_2_KEY, Constans.BULLET_2_KEY},
        {Constans.BUILDING_MAGIC_KEY, Constans.MAGIC_BULLET_1_KEY},
        {Constans.BUILDING_MAGIC_2_KEY, Constans.MAGIC_BULLET_2_KEY},
        {Constans.BUILDING_SUPPORT_ATTACK_KEY, null},
    };

    public static GameObject Build(string path)
    {
        // The prefix is cut off: "Prefabs/enemy_3", as GameplayManager asks for in wave 3, gives
        // "enemy_3".
        string key = path.Substring("Prefabs/".Length);
        GameObject prefab = Scenes.Make(key);
        // The branches are tested in order, so a key found in more than one table takes the first
        // matching branch.
        if (key == "Move And Place Buttons")
        {
            Scenes.UIButton("OK", prefab).gameObject.AddComponent<PlaceBuildingOkButton>();
            Scenes.UIButton("No", prefab).gameObject.AddComponent<PlaceBuildingNoButton>();
        }
        else if (key == "Upgrade Sell Buttons")
        {
            Scenes.UIButton("Upgrade", prefab).gameObject.AddComponent<UpgradeBuilding>();
            Scenes.UIButton("Sell", prefab).gameObject.AddComponent<SellBuilding>();
            Scenes.UIButton("Cancel", prefab).gameObject.AddComponent<UpgradeBuildingCancel>();
        }
        else if (key == "CastleHealthBar")
        {
            prefab.AddComponent<Slider>();
        }
        else if (key == "ItemToPopulate")
        {
            Scenes.Wire(prefab.AddComponent<ItemToPopulate>(), "place", Scenes.Label("Place", prefab, ""),
                "playerName", Scenes.Label("PlayerName", prefab, ""), "score", Scenes.Label("Score", prefab, ""));
        }
        else if (Constans.ENEMY_STATS[Constans.ENEMY_HEALTH].ContainsKey(key))
        {
            AddSprite(prefab, key);
            // This gives Enemy's OnTriggerStay2D and OnTriggerExit2D a collider to report spell
            // overlaps on.
            prefab.AddComponent<CircleCollider2D>().radius = 0.3f;
            prefab.AddComponent<Enemy>().enemyKey = key;
        }
        else if (Constans.BULLET_POWER.ContainsKey(key))
        {
            AddSprite(prefab, key);
            prefab.AddComponent<Bullet>().bulletKey = key;
        }
        else if (Constans.SPELL_TIME_ACTIVE.ContainsKey(key))
        {
            // Spell sizes this collider to its radius: it is both the drag handle and the hit zone.
            prefab.AddComponent<CircleCollider2D>();
            prefab.AddComponent<Spell>().spellKey = key;
        }
        else if (BULLETS.ContainsKey(key))
        {
            // The keys of BULLETS are the five building keys, so this branch builds every
            // building, the support building included.
            Building(prefab, key);
        }
        else if (key == "SpellRadius" || key == "RangeRadius" || key == "Fire Attack Animation" || key == "Snowflake")
        {
            AddSprite(prefab, key);
            // Of the four marker sprites, only RangeRadius gets its marker component.
            if (key == "RangeRadius") prefab.AddComponent<RangeRadius>();
        }
        else
        {
            // Nothing is saved under that path.
            return null;
        }
        return prefab;
    }

    private static void Building(GameObject prefab, string key)
    {
        prefab.AddComponent<BoxCollider2D>();
        DefenderBuilding building = prefab.AddComponent<DefenderBuilding>();
        building.buildingKey = key;
        // Only a building with a bullet gets Defender, so the support building never picks a
        // target.
        if (BULLETS[key] != null) prefab.AddComponent<Defender>();

        // Each level has its own shooter, which reads the fire rate of its level when first shown.
        GameObject[] levels = new GameObject[3];
        for (int i = 0; i < levels.Length; i++)
        {
            // The level children are named "Level 1" to "Level 3", and their sprites are the key
            // with "_1" to "_3" appended.
            levels[i] = Scenes.Make("Level " + (i + 1), prefab);
            AddSprite(levels[i], key + "_" + (i + 1));
            // The support building's levels get a sprite but no LookDirection or shooter.
            if (BULLETS[key] == null) continue;
            levels[i].AddComponent<LookDirection>();
            Scenes.Wire(Scenes.Make("Shooter", levels[i]).AddComponent<MagicShooter>(), "bullet", Resources.Load("Prefabs/" + BULLETS[key]),
                "shootSound", Scenes.Placeholder<AudioClip>("shot"));
        }
        // Every building gets a Range child with Supporter, the attacking ones too.
        Scenes.Make("Range", prefab).AddComponent<Supporter>();
        // The three levels go into DefenderBuilding's level1Building to level3Building fields by
        // name.
        Scenes.Wire(building, "level1Building", levels[0], "level2Building", levels[1], "level3Building", levels[2]);
    }

    private static void AddSprite(GameObject gameObject, string sprite)
    {
        gameObject.AddComponent<SpriteRenderer>().sprite = Scenes.Placeholder<Sprite>(sprite);
    }
}
