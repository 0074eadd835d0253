/*
 * Holds the game's tuning data as static fields: string keys naming enemies, buildings, spells and
 * bullets, plus lookup tables that map those keys to numbers. The tables are nested dictionaries
 * read with two keys, such as a stat name then an enemy key, or a building or spell key then an
 * int from 0 to 2. The tables are built from the key fields when the type initializes, and static
 * initializers run in declaration order. So the key fields must stay above the tables that use
 * them, or the tables would be filled with null keys and Add would throw.
 */
using System.Collections.Generic;

public static class Constans {
	/// <summary>
	/// The key fields are plain static, not readonly or const. Each table copies the string when
	/// the type initializes, so assigning a new value here later leaves the tables still keyed by
	/// the old string.
	/// </summary>
	public static string ENEMY_1_KEY = "enemy_1";
	public static string ENEMY_2_KEY = "enemy_2";
	public static string ENEMY_3_KEY = "enemy_3";
	public static string ENEMY_4_KEY = "enemy_4";
	public static string ENEMY_5_KEY = "enemy_5";
	public static string ENEMY_6_KEY = "enemy_6";
	public static string ENEMY_7_KEY = "enemy_7";
	public static string ENEMY_8_KEY = "enemy_8";
	public static string ENEMY_9_KEY = "enemy_9";
	public static string ENEMY_10_KEY = "enemy_10";
	public static string ENEMY_11_KEY = "enemy_11";
	public static string ENEMY_12_KEY = "enemy_12";
	public static string ENEMY_13_KEY = "enemy_13";
	public static string ENEMY_14_KEY = "enemy_14";
	public static string ENEMY_15_KEY = "enemy_15";
	public static string ENEMY_16_KEY = "enemy_16";

	public static string BUILDING_ARCHER_KEY = "building_archer";
	public static string BUILDING_ARCHER_2_KEY = "building_archer_2";
	public static string BUILDING_MAGIC_KEY = "building_magic";
	public static string BUILDING_MAGIC_2_KEY = "building_magic_2";
	public static string BUILDING_SUPPORT_ATTACK_KEY = "building_support_attack";

	public static string SPELL_DECREASE_DEFENCE_KEY = "spell_decrease_defence";
	public static string SPELL_FIRE_ATTACK_KEY = "spell_fire_attack";
	public static string SPELL_FREEZE_KEY = "spell_freeze";

	public static string BULLET_1_KEY = "bullet_1";
	public static string BULLET_2_KEY = "bullet_2";

	public static string MAGIC_BULLET_1_KEY = "magic_bullet_1";
	public static string MAGIC_BULLET_2_KEY = "magic_bullet_2";

	public static int PREPARE_TIME = 5;
	public static int SUPPORT_BUILDING_RADIUS = 4;

	public static string ENEMY_HEALTH = "enemy_health";
	public static string ENEMY_SPEED = "enemy_speed";
	public static string ENEMY_VALUE = "enemy_value";
	public static string ENEMY_DAMAGE_PER_SECOND = "enemy_damage_per_second";

	/// <summary>
	/// Maps each bullet key to an int, with the two magic bullets at 3 and 4, above both plain
	/// bullets. Reading a key that is missing makes the indexer throw KeyNotFoundException. Here
	/// and below, readonly fixes only the dictionary reference, so entries can still be changed at
	/// run time.
	/// </summary>
	public static readonly Dictionary<string, int> BULLET_POWER = new Dictionary<string, int>()
	{
		{BULLET_1_KEY, 1},
		{BULLET_2_KEY, 2},
		{MAGIC_BULLET_1_KEY, 3},
		{MAGIC_BULLET_2_KEY, 4},
	};

	/// <summary>
	/// Read the outer stat key first, then the enemy key: ENEMY_STATS[ENEMY_HEALTH][ENEMY_3_KEY]
	/// gives 25. Each inner table holds all sixteen enemies. Speed falls by 0.05 per step from 1.6
	/// to 0.85, while value rises by 1 from 4 to 19.
	/// </summary>
	public static readonly Dictionary<string, Dictionary<string, float>> ENEMY_STATS = new Dictionary<string, Dictionary<string, float>>()
	{
		{ENEMY_HEALTH, new Dictionary<string, float>()
		{
			{ENEMY_1_KEY, 5},
			{ENEMY_2_KEY, 15},
			{ENEMY_3_KEY, 25},
			{ENEMY_4_KEY, 35},
			{ENEMY_5_KEY, 45},
			{ENEMY_6_KEY, 55},
			{ENEMY_7_KEY, 70},
			{ENEMY_8_KEY, 85},
			{ENEMY_9_KEY, 90},
			{ENEMY_10_KEY, 110},
			{ENEMY_11_KEY, 130},
			{ENEMY_12_KEY, 180},
			{ENEMY_13_KEY, 230},
			{ENEMY_14_KEY, 280},
			{ENEMY_15_KEY, 380},
			{ENEMY_16_KEY, 480},
		}},
		{ENEMY_SPEED, new Dictionary<string, float>()
		{
			{ENEMY_1_KEY, 1.6f},
			{ENEMY_2_KEY, 1.55f},
			{ENEMY_3_KEY, 1.5f},
			{ENEMY_4_KEY, 1.45f},
			{ENEMY_5_KEY, 1.4f},
			{ENEMY_6_KEY, 1.35f},
			{ENEMY_7_KEY, 1.3f},
			{ENEMY_8_KEY, 1.25f},
			{ENEMY_9_KEY, 1.2f},
			{ENEMY_10_KEY, 1.15f},
			{ENEMY_11_KEY, 1.1f},
			{ENEMY_12_KEY, 1.05f},
			{ENEMY_13_KEY, 1},
			{ENEMY_14_KEY, 0.95f},
			{ENEMY_15_KEY, 0.9f},
			{ENEMY_16_KEY, 0.85f},
		}},
		{ENEMY_VALUE, new Dictionary<string, float>()
		{
			{ENEMY_1_KEY, 4},
			{ENEMY_2_KEY, 5},
			{ENEMY_3_KEY, 6},
			{ENEMY_4_KEY, 7},
			{ENEMY_5_KEY, 8},
			{ENEMY_6_KEY, 9},
			{ENEMY_7_KEY, 10},
			{ENEMY_8_KEY, 11},
			{ENEMY_9_KEY, 12},
			{ENEMY_10_KEY, 13},
			{ENEMY_11_KEY, 14},
			{ENEMY_12_KEY, 15},
			{ENEMY_13_KEY, 16},
			{ENEMY_14_KEY, 17},
			{ENEMY_15_KEY, 18},
			{ENEMY_16_KEY, 19},
		}},
		{ENEMY_DAMAGE_PER_SECOND, new Dictionary<string, float>()
		{
			{ENEMY_1_KEY, 1f},
			{ENEMY_2_KEY, 1.1f},
			{ENEMY_3_KEY, 1.2f},
			{ENEMY_4_KEY, 1.3f},
			{ENEMY_5_KEY, 1.4f},
			{ENEMY_6_KEY, 1.5f},
			{ENEMY_7_KEY, 1.5f},
			{ENEMY_8_KEY, 1.5f},
			{ENEMY_9_KEY, 1.5f},
			{ENEMY_10_KEY, 1.5f},
			{ENEMY_11_KEY, 1.7f},
			{ENEMY_12_KEY, 1.7f},
			{ENEMY_13_KEY, 1.7f},
			{ENEMY_14_KEY, 1.8f},
			{ENEMY_15_KEY, 1.8f},
			{ENEMY_16_KEY, 2f},
		}},
	};

	/// <summary>
	/// Building keys have entries for 0, 1 and 2, while each spell key has only 0, so reading a
	/// spell at 1 or 2 throws KeyNotFoundException.
	/// </summary>
	public static readonly Dictionary<string, Dictionary<int, float>> DEFENDER_DETECTION_RADIUS = new Dictionary<string, Dictionary<int, float>>()
	{
		{BUILDING_ARCHER_KEY, new Dictionary<int, float>(){
			{0, 2.5f},
			{1, 2.5f},
			{2, 2.5f}}},
		{BUILDING_ARCHER_2_KEY, new Dictionary<int, float>(){
			{0, 2.5f},
			{1, 2.5f},
			{2, 2.5f}}},
		{BUILDING_MAGIC_KEY, new Dictionary<int, float>(){
			{0, 2.5f},
			{1, 2.5f},
			{2, 2.5f}}},
		{BUILDING_MAGIC_2_KEY, new Dictionary<int, float>(){
			{0, 2.5f},
			{1, 2.5f},
			{2, 2.5f}}},
		{BUILDING_SUPPORT_ATTACK_KEY, new Dictionary<int, float>(){
			{0, 3f},
			{1, 3f},
			{2, 3f}}},
		{SPELL_DECREASE_DEFENCE_KEY, new Dictionary<int, float>(){
			{0, 3f}}},
		{SPELL_FIRE_ATTACK_KEY, new Dictionary<int, float>(){
			{0, 2.5f}}},
		{SPELL_FREEZE_KEY, new Dictionary<int, float>(){
			{0, 2.5f}}}
	};

	/// <summary>
	/// Only the four archer and magic buildings appear here; the support building and the spells
	/// have no entry. Entry 1 holds 2, while 0 and 2 both hold 1.5.
	/// </summary>
	public static readonly Dictionary<string, Dictionary<int, float>> DEFENDER_FIRES_IN_SECOND = new Dictionary<string, Dictionary<int, float>>()
	{
		{BUILDING_ARCHER_KEY, new Dictionary<int, float>(){
			{0, 1.5f},
			{1, 2},
			{2, 1.5f}}},
		{BUILDING_ARCHER_2_KEY, new Dictionary<int, float>(){
			{0, 1.5f},
			{1, 2},
			{2, 1.5f}}},
		{BUILDING_MAGIC_KEY, new Dictionary<int, float>(){
			{0, 1.5f},
			{1, 2},
			{2, 1.5f}}},
		{BUILDING_MAGIC_2_KEY, new Dictionary<int, float>(){
			{0, 1.5f},
			{1, 2},
			{2, 1.5f}}},
	};

	/// <summary>
	/// For the archer and magic buildings, prices rise by 20 per int step (archer: 10, 30, 50). The
	/// support building rises by 10 per step, and each spell has a single price of 50 at 0.
	/// </summary>
	public static readonly Dictionary<string, Dictionary<int, int>> BUY_PRICES = new Dictionary<string, Dictionary<int, int>>()
	{
		{BUILDING_ARCHER_KEY, new Dictionary<int, int>(){
			{0, 10},
			{1, 30},
			{2, 50}}},
		{BUILDING_ARCHER_2_KEY, new Dictionary<int, int>(){
			{0, 30},
			{1, 50},
			{2, 70}}},
		{BUILDING_MAGIC_KEY, new Dictionary<int, int>(){
			{0, 50},
			{1, 70},
			{2, 90}}},
		{BUILDING_MAGIC_2_KEY, new Dictionary<int, int>(){
			{0, 70},
			{1, 90},
			{2, 110}}},
		{BUILDING_SUPPORT_ATTACK_KEY, new Dictionary<int, int>(){
			{0, 50},
			{1, 60},
			{2, 70}}},
		{SPELL_DECREASE_DEFENCE_KEY, new Dictionary<int, int>(){
			{0, 50}}},
		{SPELL_FIRE_ATTACK_KEY, new Dictionary<int, int>(){
			{0, 50}}},
		{SPELL_FREEZE_KEY, new Dictionary<int, int>(){
			{0, 50}}},
	};

	/// <summary>
	/// Keyed only by an int from 0 to 2, not by a building key, rising by 10 per step.
	/// </summary>
	public static readonly Dictionary<int, int> SUPPORT_POWER_UPGRADE = new Dictionary<int, int>()
	{
		{0, 20},
		{1, 30},
		{2, 40},
	};

	/// <summary>
	/// All three spells share 30 here and 120 in SPELL_COOLDOWN; neither table states a unit.
	/// </summary>
	public static readonly Dictionary<string, float> SPELL_TIME_ACTIVE = new Dictionary<string, float>()
	{
		{SPELL_DECREASE_DEFENCE_KEY, 30},
		{SPELL_FIRE_ATTACK_KEY, 30},
		{SPELL_FREEZE_KEY, 30},
	};

	public static readonly Dictionary<string, float> SPELL_COOLDOWN = new Dictionary<string, float>()
	{
		{SPELL_DECREASE_DEFENCE_KEY, 120},
		{SPELL_FIRE_ATTACK_KEY, 120},
		{SPELL_FREEZE_KEY, 120},
	};

	public static readonly float FIRE_SPELL_PERCENT_DAMAGE_PER_SECOND = 10;
	public static readonly float FREEZE_SPELL_SPEED_PERCENT = 50;
	/// <summary>
	/// A percentage: 50 makes every bullet hit half as hard again while the decrease defence spell
	/// covers the enemy.
	/// </summary>
	public static readonly float DECREASE_DEFENCE_SPELL_PERCENT = 50;
}
