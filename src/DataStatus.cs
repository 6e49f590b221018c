/*
 * Holds the growth tree of ten characters: tiers of nodes where mastering one node releases
 * others, raises character levels or queues handler calls. InitCharacterData builds the table
 * through a cursor (ID, Lv, N) that SetCharacter, SetLevel and SetNode move and that GetState and
 * GetUnlock read. It restores saved progress from PlayerPrefs, then overwrites each node's points
 * and cycle from a CSV resource. Master marks a node mastered, applies its unlock entries through
 * _master, saves, and returns sUNLOCK notices whose callbacks, the static Master* handlers, are
 * run elsewhere with a PigManager. Mastered nodes fill the cycle_happy buckets that HappyByElapse
 * turns into gauge points.
 */
using UnityEngine;
using System;
using System.Collections;

public class DataStatus : Module
{
	/// <summary>
	/// Sentinel meaning every entry. As an sUNLOCK node it makes _master decrement every node of
	/// the target tier, and in TemporaryState it widens the scope to a whole tier, a whole
	/// character or all characters.
	/// </summary>
	public const int ALL = -1;

	/// <summary>
	/// Character ids index the character array. ID_MAX is its length and the loop bound wherever
	/// all characters are walked. An sUNLOCK whose id differs from the mastering character's id is
	/// treated as a cross-character release.
	/// </summary>
	public const int ID_PIG       = 0;
	public const int ID_LITTLE_PIG= 1;
	public const int ID_BUTTERFLY = 2;
	public const int ID_CHICKEN   = 3;
	public const int ID_CHICK     = 4;
	public const int ID_RABBIT    = 5;
	public const int ID_DUCK      = 6;
	public const int ID_DUCK_CHICK= 7;
	public const int ID_PENGUIN   = 8;
	public const int ID_BAMBI     = 9;
	public const int ID_MAX       = 10;

	/// <summary>
	/// Prefixes of the PlayerPrefs keys. Level keys append the character id ("KEY_LEVEL_3"). State
	/// and unlock keys append id, tier and node joined by underscores, so character 0, tier 2, node
	/// 1 is stored under "KEY_STATE_0_2_1" and "KEY_UNLOCK_0_2_1".
	/// </summary>
	public const string KEY_LEVEL  = "KEY_LEVEL_";
	public const string KEY_STATE  = "KEY_STATE_";
	public const string KEY_UNLOCK = "KEY_UNLOCK_";

	/// <summary>
	/// Tier indices into each character's node array, one set per character. Each *_MAX is the tier
	/// count passed to SetCharacter, so PIG_MAX 16 gives the pig tiers 0 to 15. The names match the
	/// table built below: tier PIG_FOOD 14 carries MasterParentFood and tier PIG_SEASON 15 carries
	/// the four season nodes.
	/// </summary>
	public const int PIG_STANDUP_FR = 0;
	public const int PIG_SE         = 1;
	public const int PIG_DIR        = 2;
	public const int PIG_WALK_FR    = 3;
	public const int PIG_STANDUP_DW = 4;
	public const int PIG_WALK_DW    = 5;
	public const int PIG_STANDUP_UP = 6;
	public const int PIG_WALK_UP    = 7;
	public const int PIG_RUN_FR     = 8;
	public const int PIG_RUN_UP     = 9;
	public const int PIG_SITTING_FR = 10;
	public const int PIG_SITTING_UP = 11;
	public const int PIG_SLEEP_ST   = 12;
	public const int PIG_SLEEP_DW   = 13;
	public const int PIG_FOOD       = 14;
	public const int PIG_SEASON     = 15;
	public const int PIG_MAX        = 16;

	/// <summary>
	/// The little pig's tier numbers differ from the pig's for the same kind of tier (walk-up is 8
	/// here and 7 for the pig). The walk and run lookup tables further down therefore need a
	/// separate row for each of the two characters.
	/// </summary>
	public const int LPIG_BORN       = 0;
	public const int LPIG_STANDUP_FR = 1;
	public const int LPIG_DIR        = 2;
	public const int LPIG_WALK_FR    = 3;
	public const int LPIG_SE         = 4;
	public const int LPIG_STANDUP_DW = 5;
	public const int LPIG_WALK_DW    = 6;
	public const int LPIG_STANDUP_UP = 7;
	public const int LPIG_WALK_UP    = 8;
	public const int LPIG_RUN_FR     = 9;
	public const int LPIG_SITTING_FR = 10;
	public const int LPIG_SITTING_UP = 11;
	public const int LPIG_SLEEP      = 12;
	public const int LPIG_SCRATCH    = 13;
	public const int LPIG_PLAYFUL    = 14;
	public const int LPIG_INCREASE   = 15;
	public const int LPIG_MILK       = 16;
	public const int LPIG_MAX        = 17;
	public const int LPIG_DATA_JUMP    = 0;
	public const int LPIG_DATA_ROLLING = 1;
	public const int LPIG_DATA_GETON   = 2;
	public const int LPIG_DATA_GRAB    = 3;

	public const int BFLY_COME     = 0;
	public const int BFLY_COLOR    = 1;
	public const int BFLY_INCREASE = 2;
	public const int BFLY_MAX      = 3;

	public const int CHKN_COME    = 0;
	public const int CHKN_STANDUP = 1;
	public const int CHKN_DIR     = 2;
	public const int CHKN_WALK    = 3;
	public const int CHKN_SE      = 4;
	public const int CHKN_SLEEP   = 5;
	public const int CHKN_FOOD    = 6;
	public const int CHKN_MAX     = 7;

	public const int CHCK_BORN    = 0;
	public const int CHCK_STANDUP = 1;
	public const int CHCK_DIR     = 2;
	public const int CHCK_WALK    = 3;
	public const int CHCK_SE      = 4;
	public const int CHCK_SLEEP   = 5;
	public const int CHCK_INCREASE = 6;
	public const int CHCK_MAX     = 7;

	public const int RBBT_COME    = 0;
	public const int RBBT_STANDUP = 1;
	public const int RBBT_DIR     = 2;
	public const int RBBT_WALK    = 3;
	public const int RBBT_COLOR   = 4;
	public const int RBBT_SLEEP   = 5;
	public const int RBBT_INCREASE= 6;
	public const int RBBT_FOOD    = 7;
	public const int RBBT_MAX     = 8;

	public const int PNGN_COME    = 0;
	public const int PNGN_STANDUP = 1;
	public const int PNGN_DIR     = 2;
	public const int PNGN_WALK    = 3;
	public const int PNGN_SE      = 4;
	public const int PNGN_SLEEP   = 5;
	public const int PNGN_INCREASE= 6;
	public const int PNGN_FOOD    = 7;
	public const int PNGN_MAX     = 8;

	public const int BMBI_COME    = 0;
	public const int BMBI_STANDUP = 1;
	public const int BMBI_DIR     = 2;
	public const int BMBI_WALK    = 3;
	public const int BMBI_RUN     = 4;
	public const int BMBI_SLEEP   = 5;
	public const int BMBI_INCREASE= 6;
	public const int BMBI_FOOD    = 7;
	public const int BMBI_MAX     = 8;

	// キャラテーブル
	public int master_count;
	/// <summary>
	/// Indexed by character id, and each entry is replaced by SetCharacter during
	/// InitCharacterData. Every other method here dereferences entries without null checks, so
	/// InitCharacterData must run first.
	/// </summary>
	public sCHARACTER[] character = new sCHARACTER[ID_MAX];
	/// <summary>
	/// Build cursor: the character id, tier and next node index that GetState and GetUnlock put
	/// into PlayerPrefs keys while the table is built. SetCharacter and SetLevel reset the lower
	/// parts and SetNode advances N. Outside InitCharacterData the values stay at the last node
	/// built.
	/// </summary>
	private int ID = -1;
	private int Lv = -1;
	private int N = -1;
	/// <summary>
	/// Gauge amount per cycle length. Slot i sums the point of every mastered node whose cycle is
	/// i+1, so a node with cycle 5 and point 5 adds 5 to slot 4.
	/// </summary>
	public int[] cycle_happy = new int[10];

	/// <summary>
	/// Stored in PlayerPrefs as its int value. DISABLED is 0, and it is the default GetState
	/// returns for a node with no saved state.
	/// </summary>
	public enum eSTATE
	{
		DISABLED = 0,
		ENABLED,
		MASTER,
	};

	// フレンド一個あたりの解放条件
	public class sUNLOCK
	{
		/// <summary>
		/// An entry plays two roles. In a node's unlock array it says what mastering that node
		/// releases; in the list Master returns it is a notice for the caller. With a callback, id
		/// is the argument the handler reads (a season, an admission index, an eSON value or which
		/// Chick to use); otherwise id, lv and node name a target node.
		/// </summary>
		public int id;
		public int lv;
		public int node;// 値が-1のときはすべてのノード
		/// <summary>
		/// Only GOLD_CROWN changes how _master treats a table entry. In this class, LEVEL_UP and
		/// CHANGE_CHAR are set only on notices that _master builds.
		/// </summary>
		public eTYPE type;
		/// <summary>
		/// Never invoked here: _master copies it, together with id, into a notice, and the caller
		/// runs it later with a PigManager.
		/// </summary>
		public Callback callback;

		public enum eTYPE
		{
			UNLOCK = 0,
			LEVEL_UP,
			CHANGE_CHAR,
			GOLD_CROWN,
		};

		public delegate void Callback(PigManager pm, sUNLOCK unlock); // コールバック関数

		/// <summary>
		/// Full form. _master uses it to build GOLD_CROWN, LEVEL_UP and CHANGE_CHAR notices, and
		/// the table uses it for its GOLD_CROWN entries.
		/// </summary>
		public sUNLOCK(int id_, int lv_, int node_, eTYPE type_)
		{
			id   = id_;
			lv   = lv_;
			node = node_;
			type = type_;
			callback = null;
		}

		/// <summary>
		/// Plain release of one node, or of a whole tier when node_ is ALL.
		/// </summary>
		public sUNLOCK(int id_, int lv_, int node_)
		{
			id   = id_;
			lv   = lv_;
			node = node_;
			type = eTYPE.UNLOCK;
			callback = null;
		}

		/// <summary>
		/// Handler-only entry. id, lv and node are -1, so the handler gets no argument through id.
		/// </summary>
		public sUNLOCK(Callback c)
		{
			id   = -1;
			lv   = -1;
			node = -1;
			type = eTYPE.UNLOCK;
			callback = c;
		}

		/// <summary>
		/// Handler entry whose id is passed through to the handler. Examples are the season index
		/// for MasterSeason and the admission index for the *Admission handlers.
		/// </summary>
		public sUNLOCK(int id_, Callback c)
		{
			id   = id_;
			lv   = -1;
			node = -1;
			type = eTYPE.UNLOCK;
			callback = c;
		}
	};

	// ノードテーブルの子供
	public class sNODE_DATA
	{
		/// <summary>
		/// One node of a tier. The need_point, cycle and point values passed here are replaced by
		/// ReadCSV. state and unlock_count come from PlayerPrefs or from the table's defaults.
		/// </summary>
		public int text;
		public eSTATE state;
		public int need_point;
		public int cycle;
		public int point;
		/// <summary>
		/// Releases still needed before the node turns ENABLED. _master decrements it once per
		/// incoming entry and enables the node only when it lands exactly on 0, so the default
		/// equals the number of entries that target the node.
		/// </summary>
		public int unlock_count;
		public sUNLOCK[] unlock;

		public sNODE_DATA(int text_, eSTATE state_, int need_point_, int cycle_, int point_, int unlock_count_, sUNLOCK[] unlock_)
		{
			text = text_;
			state= state_;
			cycle= cycle_;
			need_point = need_point_;
			point      = point_;
			unlock_count = unlock_count_;
			unlock = unlock_;
		}
	};

	// ノードテーブル
	public class sNODE
	{
		/// <summary>
		/// One tier of a character. data holds its nodes in the order SetNode created them, which
		/// is also the order in which ReadCSV assigns CSV rows.
		/// </summary>
		public int lv;
		public int text; // テキスト
		public int overview_text; // テキスト
		public sNODE_DATA[] data;

		public sNODE(int lv_, int text_, int overview_text_, sNODE_DATA[] data_)
		{
			lv = lv_;
			text = text_;
			overview_text  = overview_text_;
			data = data_;
		}
	}

	// キャラクターテーブル
	public class sCHARACTER
	{
		public int id;
		public int text; // テキスト
		/// <summary>
		/// Number of tiers opened. 0 means the character is not out yet; the pig defaults to 1,
		/// with tier 0 open. _master raises it by one when a tier is finished or when another
		/// character opens one of its tiers.
		/// </summary>
		public int level;
		public Data.eSEASON season;
		public sNODE[] node;

		public sCHARACTER(int id_, int text_, int level_, Data.eSEASON season_, sNODE[] node_)
		{
			id   = id_;
			text = text_;
			level= level_;
			season = season_;
			node = node_;
		}
	}

	// 初期化時に呼ばれる
	protected void InitCharacterData()
	{
		// Builds every character, tier and node in a fixed order, each reading its saved state and
		// unlock count under keys built from the cursor. SetNode allocates each node's unlock
		// array empty, and the lines after it fill the array by index, so SetNode's last argument
		// must equal the number of entries assigned. Order matters twice: ReadCSV matches CSV rows
		// to nodes in this same order, and InitCycleHappy must follow ReadCSV to sum the CSV
		// values.
		const Data.eSEASON NONE   = Data.eSEASON.NONE;
		const Data.eSEASON SPRING = Data.eSEASON.SPRING;
		const Data.eSEASON SUMMER = Data.eSEASON.SUMMER;
		const Data.eSEASON AUTUMN = Data.eSEASON.AUTUMN;
		const Data.eSEASON WINTER = Data.eSEASON.WINTER;

		sCHARACTER cr;
		sNODE lv;
		sNODE_DATA node;

		/**************************************/
		cr = SetCharacter(ID_PIG, 0, GetInt(KEY_LEVEL+ID_PIG, 1), NONE, PIG_MAX);
		// The pig alone defaults to level 1, so its first tier is open on a fresh save. Every
		// other character defaults to 0 and waits for a cross-character release.
		lv = SetLevel(cr, 0, 20, 89, 3); // ぶーたん初期

		// Uses the same key GetState would build for character 0, tier 0, node 0, but with ENABLED
		// as the default. That makes this the only node available before anything is mastered. Its
		// unlock count defaults to 0 because no entry targets it.
		node = SetNode(lv, 10, (eSTATE)GetInt(KEY_STATE+ID_PIG+"_"+0+"_"+0, (int)eSTATE.ENABLED), 50, 1, 1, GetUnlock(0), 4);
		// Mastering this node queues two handlers and releases nodes 1 and 2 of the same tier,
		// each of which needs only this one release.
		node.unlock[0] = new sUNLOCK(MasterParentPigNewStand);
		node.unlock[1] = new sUNLOCK(MasterParentPigStandup);
		node.unlock[2] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[3] = new sUNLOCK(cr.id, lv.lv, 2);

		// GetState and GetUnlock run before SetNode, so they read the keys of the slot this node
		// is about to take (here tier 0, node 1). Both siblings send an ALL release to tier 1.
		node = SetNode(lv, 11, GetState(), 100, 5, 5, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewStand);
		node = SetNode(lv, 12, GetState(), 200, 5, 5, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewStand);

		lv = SetLevel(cr, 1, 42, 92, 2); // ぶーたん２段目
		// Level 1 nodes need 2 unlocks because both level-0 siblings that point here decrement
		// them with the ALL target. Only mastering both of those siblings enables them.
		node = SetNode(lv, 44, GetState(), 500, 1, 1, GetUnlock(2), 2); // BGM再生
		node.unlock[0] = new sUNLOCK(MasterBGM);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node = SetNode(lv, 43, GetState(), 1000, 1, 1, GetUnlock(2), 2);
		node.unlock[0] = new sUNLOCK(MasterParentPigOink);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv+1, 0);

		// A six-node chain: each node releases the next one in the tier, and the last releases
		// node 0 of tier 3. Only node 0 needs 2 releases, one from each tier-1 node; the rest need
		// 1.
		lv = SetLevel(cr, 2, 117, 90, 6); // ぶーたん３段目
		node = SetNode(lv, 30, GetState(), 2000, 10, 12, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 3000, 10, 12, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 3500, 10, 12, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 4000, 10, 12, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 4500, 10, 12, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 5000, 10, 12, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 24, 91, 3); // ぶーたん４段目
		// Fan-out and fan-in. Node 0 releases its two siblings, and both siblings release node 0
		// of the next tier, so that node defaults to 2 releases. Each of the three nodes also
		// queues the same handler.
		node = SetNode(lv, 10, GetState(), 6000, 5, 6, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewWalk);
		node = SetNode(lv, 11, GetState(), 6000, 5, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewWalk);
		node = SetNode(lv, 12, GetState(), 6000, 5, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewWalk);

		lv = SetLevel(cr, 4, 21, 93, 3); // ぶーたん５段目
		node = SetNode(lv, 13, GetState(), 8000, 3, 4, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewStand);
		node = SetNode(lv, 14, GetState(), 8000, 3, 4, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewStand);
		node = SetNode(lv, 15, GetState(), 8000, 3, 4, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewStand);

		lv = SetLevel(cr, 5, 25, 94, 3); // ぶーたん６段目
		node = SetNode(lv, 13, GetState(), 10000, 10, 15, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewWalk);
		node = SetNode(lv, 14, GetState(), 10000, 10, 15, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewWalk);
		node = SetNode(lv, 15, GetState(), 10000, 10, 15, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewWalk);

		lv = SetLevel(cr, 6, 22, 95, 3); // ぶーたん７段目
		node = SetNode(lv, 16, GetState(), 12500, 1, 2, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewStand);
		node = SetNode(lv, 17, GetState(), 12500, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewStand);
		node = SetNode(lv, 18, GetState(), 12500, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewStand);

		lv = SetLevel(cr, 7, 26, 96, 3); // ぶーたん８段目
		node = SetNode(lv, 16, GetState(), 15000, 5, 5, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewWalk);
		node = SetNode(lv, 17, GetState(), 15000, 5, 5, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewWalk);
		node = SetNode(lv, 18, GetState(), 15000, 5, 5, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewWalk);

		lv = SetLevel(cr, 8, 28, 97, 3); // ぶーたん９段目
		node = SetNode(lv, 10, GetState(), 18000, 1, 3, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewRun);
		node = SetNode(lv, 11, GetState(), 18000, 1, 3, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewRun);
		node = SetNode(lv, 12, GetState(), 18000, 1, 3, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewRun);

		lv = SetLevel(cr, 9, 29, 98, 3); // ぶーたん１０段目
		node = SetNode(lv, 16, GetState(), 20000, 3, 6, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterParentPigNewRun);
		node = SetNode(lv, 17, GetState(), 20000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewRun);
		node = SetNode(lv, 18, GetState(), 20000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewRun);

		// A single-node tier. It takes both releases from tier 9 and passes one release to node 0
		// of tier 11, which therefore defaults to 1.
		lv = SetLevel(cr, 10, 36, 99, 1); // ぶーたん１１段目
		node = SetNode(lv, 10, GetState(), 25000, 0, 20, GetUnlock(2), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewSitting);

		lv = SetLevel(cr, 11, 37, 100, 3); // ぶーたん１２段目
		node = SetNode(lv, 16, GetState(), 25000, 0, 20, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 17, GetState(), 25000, 0, 20, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewSitting);
		node = SetNode(lv, 18, GetState(), 25000, 0, 20, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigNewSitting);

		lv = SetLevel(cr, 12, 39, 101, 1); // ぶーたん１３段目
		node = SetNode(lv, 39, GetState(), 28000, 0, 400, GetUnlock(2), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterParentPigSleep);

		lv = SetLevel(cr, 13, 40, 102, 1); // ぶーたん１４段目
		// Releases node 0 of the little pig's tier 0, a cross-character release, after which
		// _master raises the little pig from level 0 to 1. Nothing in the pig's own table releases
		// its tier 14; that tier's one release comes from the little pig's last node.
		node = SetNode(lv, 40, GetState(), 28000, 0, 400, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(ID_LITTLE_PIG, 0, 0);

		lv = SetLevel(cr, 14, 41, 103, 1); // ぶーたん１５段目
		// The ALL entry gives each of the four tier-15 nodes its single release at once.
		node = SetNode(lv, 41, GetState(), 83000, 0, 500, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);
		node.unlock[1] = new sUNLOCK(MasterParentFood);

		lv = SetLevel(cr, 15, 45, 104, 4); // ぶーたん１６段目
		// Four season nodes. Each one releases node 0 of tier 0 for another character: the
		// butterfly, the chicken, the rabbit and the penguin.
		node = SetNode(lv, 112, GetState(), 85000, 0, 500, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(ID_BUTTERFLY, 0, 0);
		// Every node of this tier carries a GOLD_CROWN entry. _master emits the crown notice only
		// when all four are MASTER, so the notice comes from whichever node is mastered last.
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		// The id, 0 to 3 across the four nodes, is cast straight to Data.eSEASON by MasterSeason.
		node.unlock[2] = new sUNLOCK(0, MasterSeason);
		node.unlock[3] = new sUNLOCK(MasterAllSeason);
		node = SetNode(lv, 113, GetState(), 85000, 0, 500, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(ID_CHICKEN, 0, 0);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[2] = new sUNLOCK(1, MasterSeason);
		node.unlock[3] = new sUNLOCK(MasterAllSeason);
		node = SetNode(lv, 114, GetState(), 85000, 0, 500, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(ID_RABBIT, 0, 0);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[2] = new sUNLOCK(2, MasterSeason);
		node.unlock[3] = new sUNLOCK(MasterAllSeason);
		node = SetNode(lv, 115, GetState(), 85000, 0, 500, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(ID_PENGUIN, 0, 0);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[2] = new sUNLOCK(3, MasterSeason);
		node.unlock[3] = new sUNLOCK(MasterAllSeason);

		/**************************************/
		cr = SetCharacter(ID_LITTLE_PIG, 1, GetInt(KEY_LEVEL+ID_LITTLE_PIG, 0), NONE, LPIG_MAX);
		// Needs one release, which the pig's tier 13 node sends.
		lv = SetLevel(cr, 0, 70, 71, 1); // こぶーたん初期
		node = SetNode(lv, 70, GetState(), 30000, 10, 25, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		// Admission index 0. Tier 15 passes 1 to 9 to the same handler.
		node.unlock[2] = new sUNLOCK(0, MasterLittlePigAdmission);

		lv = SetLevel(cr, 1, 20, 89, 3); // こぶーたん立ち
		node = SetNode(lv, 10, GetState(), 32000, 10, 25, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewStand);
		node.unlock[3] = new sUNLOCK(MasterLittlePigStandup);
		node = SetNode(lv, 11, GetState(), 32000, 10, 25, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewStand);
		node = SetNode(lv, 12, GetState(), 32000, 10, 25, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6); // こぶーたん３段目
		node = SetNode(lv, 30, GetState(), 35000, 5, 10, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 35000, 5, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 35000, 5, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 35000, 5, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 35000, 5, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 35000, 5, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 24, 91, 3); // こぶーたん右左
		node = SetNode(lv, 10, GetState(), 36000, 2, 5, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewWalk);
		node = SetNode(lv, 11, GetState(), 36000, 2, 5, GetUnlock(1), 2);
		// Both siblings send ALL to tier 4, so that tier's single node defaults to 2 releases.
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewWalk);
		node = SetNode(lv, 12, GetState(), 36000, 2, 5, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewWalk);

		lv = SetLevel(cr, 4, 42, 92, 1);
		node = SetNode(lv, 43, GetState(), 40000, 3, 8, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 21, 93, 3); // こぶーたん伏せ
		node = SetNode(lv, 13, GetState(), 41000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewStand);
		node = SetNode(lv, 14, GetState(), 41000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewStand);
		node = SetNode(lv, 15, GetState(), 41000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewStand);

		lv = SetLevel(cr, 6, 25, 94, 3);
		node = SetNode(lv, 13, GetState(), 43000, 2, 4, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewWalk);
		node = SetNode(lv, 14, GetState(), 43000, 2, 4, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewWalk);
		node = SetNode(lv, 15, GetState(), 43000, 2, 4, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewWalk);

		lv = SetLevel(cr, 7, 22, 95, 3);
		node = SetNode(lv, 16, GetState(), 44000, 10, 20,  GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewStand);
		node = SetNode(lv, 17, GetState(), 44000, 10, 20,  GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewStand);
		node = SetNode(lv, 18, GetState(), 44000, 10, 20,  GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewStand);

		lv = SetLevel(cr, 8, 26, 96, 3);
		node = SetNode(lv, 16, GetState(), 45000, 5, 10, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewWalk);
		node = SetNode(lv, 17, GetState(), 45000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewWalk);
		node = SetNode(lv, 18, GetState(), 45000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewWalk);

		lv = SetLevel(cr, 9, 27, 97, 3);
		node = SetNode(lv, 10, GetState(), 50000, 1, 2, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewRun);
		node = SetNode(lv, 11, GetState(), 50000, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewRun);
		node = SetNode(lv, 12, GetState(), 50000, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewRun);

		lv = SetLevel(cr, 10, 36, 99, 1);
		node = SetNode(lv, 10, GetState(), 52000, 0, 20, GetUnlock(2), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewSitting);

		lv = SetLevel(cr, 11, 37, 100, 3);
		node = SetNode(lv, 16, GetState(), 52000, 0, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(MasterLittlePigNewSitting);
		node = SetNode(lv, 17, GetState(), 52000, 0, 20, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewSitting);
		node = SetNode(lv, 18, GetState(), 52000, 0, 20, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigNewSitting);

		lv = SetLevel(cr, 12, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 54000, 0, 100, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 13, 47, 106, 1);
		node = SetNode(lv, 47, GetState(), 60000, 0, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);

		lv = SetLevel(cr, 14, 48, 107, 4);
		// Tier 13's ALL entry releases all four nodes at once. Each of them points at node 0 of
		// tier 15, so that node defaults to 4 and opens only after all four are mastered.
		node = SetNode(lv, 50, GetState(), 62000, 0, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node = SetNode(lv, 49, GetState(), 62000, 0, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node = SetNode(lv, 51, GetState(), 62000, 0, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node = SetNode(lv, 52, GetState(), 62000, 0, 10, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 15, 53, 80, 9);
		// A nine-node chain. Each node also queues a birth handler and an admission handler with
		// index 1 to 9, and the last node releases tier 16.
		node = SetNode(lv, 54, GetState(), 70000, 5, 10, GetUnlock(4), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(1, MasterLittlePigAdmission);
		node = SetNode(lv, 55, GetState(), 71000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(2, MasterLittlePigAdmission);
		node = SetNode(lv, 56, GetState(), 72000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(3, MasterLittlePigAdmission);
		node = SetNode(lv, 57, GetState(), 73000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(4, MasterLittlePigAdmission);
		node = SetNode(lv, 58, GetState(), 74000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(5, MasterLittlePigAdmission);
		node = SetNode(lv, 59, GetState(), 75000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 6);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(6, MasterLittlePigAdmission);
		node = SetNode(lv, 60, GetState(), 76000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 7);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(7, MasterLittlePigAdmission);
		node = SetNode(lv, 61, GetState(), 77000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 8);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(8, MasterLittlePigAdmission);
		node = SetNode(lv, 62, GetState(), 78000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterLittlePigBorn);
		node.unlock[2] = new sUNLOCK(9, MasterLittlePigAdmission);

		lv = SetLevel(cr, 16, 63, 108, 1);
		node = SetNode(lv, 63, GetState(), 80000, 0, 100, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(MasterMilk);
		// Releases the pig's tier 14 from another character. Because the ids differ, _master
		// raises the pig's level through the cross-character branch, not through the pig finishing
		// a tier. If the pig's saved level were 14, it would become 15, and a CHANGE_CHAR, a
		// LEVEL_UP and a plain notice would be queued.
		node.unlock[1] = new sUNLOCK(ID_PIG, 14, 0);

		/**************************************/
		cr = SetCharacter(ID_BUTTERFLY, 2, GetInt(KEY_LEVEL+ID_BUTTERFLY, 0), SPRING, BFLY_MAX);
		// Butterfly: tier 0's ALL entry opens both tier-1 nodes, which both feed node 0 of tier 2
		// (default 2). Tier 0 itself needs the one release sent by the pig's first season node.
		lv = SetLevel(cr, 0, 65, 72, 1);
		node = SetNode(lv, 66, GetState(), 90000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, ALL);
		node.unlock[1] = new sUNLOCK(MasterButterflyBorn);
		node.unlock[2] = new sUNLOCK(0, MasterButterflyAdmission);

		lv = SetLevel(cr, 1, 64, 109, 2); // ちょうちょ登場
		node = SetNode(lv, 68, GetState(), 92000, 3, 6, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node = SetNode(lv, 67, GetState(), 92000, 3, 6, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 2, 53, 81, 4);
		node = SetNode(lv, 54, GetState(), 94000, 10, 20,  GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterButterflyBorn);
		node.unlock[2] = new sUNLOCK(1, MasterButterflyAdmission);
		node = SetNode(lv, 55, GetState(), 94000, 10, 20,  GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[1] = new sUNLOCK(MasterButterflyBorn);
		node.unlock[2] = new sUNLOCK(2, MasterButterflyAdmission);
		node = SetNode(lv, 56, GetState(), 94000, 10, 20,  GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node.unlock[1] = new sUNLOCK(MasterButterflyBorn);
		node.unlock[2] = new sUNLOCK(3, MasterButterflyAdmission);
		node = SetNode(lv, 57, GetState(), 94000, 10, 20,  GetUnlock(1), 3);
		// Only the last node of this chain carries the GOLD_CROWN entry. The crown notice still
		// requires every node of the tier to be MASTER at the moment this node is mastered.
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[1] = new sUNLOCK(MasterButterflyBorn);
		node.unlock[2] = new sUNLOCK(4, MasterButterflyAdmission);

		/**************************************/
		cr = SetCharacter(ID_CHICKEN, 3, GetInt(KEY_LEVEL+ID_CHICKEN, 0), SUMMER, CHKN_MAX);
		lv = SetLevel(cr, 0, 65, 73, 1);
		// The chicken's tier-0 node, released by the pig's second season node.
		// MasterChickenAdmission takes no index, so its entry has no id.
		node = SetNode(lv, 66, GetState(), 90000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterChickBorn);
		node.unlock[2] = new sUNLOCK(MasterChickenAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3); // にわとり立ち
		node = SetNode(lv, 10, GetState(), 92000, 3, 6, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		// Index 0 makes MasterChickNewStand use pm._chick[0]; the chick's table passes 1 instead.
		node.unlock[2] = new sUNLOCK(0, MasterChickNewStand);
		node.unlock[3] = new sUNLOCK(MasterChickenFirstStand);
		node = SetNode(lv, 11, GetState(), 92000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterChickNewStand);
		node = SetNode(lv, 12, GetState(), 92000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterChickNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6); // にわとり３段目
		node = SetNode(lv, 30, GetState(), 94000, 10, 20, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 96000, 1, 2, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterChickNewWalk);
		node = SetNode(lv, 11, GetState(), 96000, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterChickNewWalk);
		node = SetNode(lv, 12, GetState(), 96000, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterChickNewWalk);

		lv = SetLevel(cr, 4, 42, 92, 1);
		node = SetNode(lv, 43, GetState(), 98000, 10, 20, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 100000, 0, 100, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 41, 110, 1);
		// Releases the chick and the duck, each of which needs only this one release. The node
		// also carries the crown check and the food handler with eSON.CHICK.
		node = SetNode(lv, 41, GetState(), 100000, 0, 100, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(ID_CHICK, 0, 0);
		node.unlock[1] = new sUNLOCK(ID_DUCK, 0, 0);
		node.unlock[2] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[3] = new sUNLOCK((int)Data.eSON.CHICK, MasterFriendFood);

		/**************************************/
		cr = SetCharacter(ID_CHICK, 4, GetInt(KEY_LEVEL+ID_CHICK, 0), SUMMER, CHCK_MAX);
		lv = SetLevel(cr, 0, 70, 74, 1);
		node = SetNode(lv, 70, GetState(), 120000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterChickBorn);
		node.unlock[2] = new sUNLOCK(0, MasterChickAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3);
		node = SetNode(lv, 10, GetState(), 122000, 5, 10, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(1, MasterChickNewStand);
		node.unlock[3] = new sUNLOCK(MasterChickFirstStand);
		node = SetNode(lv, 11, GetState(), 122000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterChickNewStand);
		node = SetNode(lv, 12, GetState(), 122000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterChickNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6);
		node = SetNode(lv, 30, GetState(), 124000, 1, 2, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 125000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 126000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 127000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 128000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 129000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 130000, 3, 6, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(1, MasterChickNewWalk);
		node = SetNode(lv, 11, GetState(), 130000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterChickNewWalk);
		node = SetNode(lv, 12, GetState(), 130000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterChickNewWalk);

		lv = SetLevel(cr, 4, 42, 92, 1);
		node = SetNode(lv, 43, GetState(), 132000, 2, 4, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 134000, 0, 50, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 53, 82, 4);
		node = SetNode(lv, 54, GetState(), 140000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterChickBorn);
		node.unlock[2] = new sUNLOCK(1, MasterChickAdmission);
		node = SetNode(lv, 55, GetState(), 141000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[1] = new sUNLOCK(MasterChickBorn);
		node.unlock[2] = new sUNLOCK(2, MasterChickAdmission);
		node = SetNode(lv, 56, GetState(), 142000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node.unlock[1] = new sUNLOCK(MasterChickBorn);
		node.unlock[2] = new sUNLOCK(3, MasterChickAdmission);
		node = SetNode(lv, 57, GetState(), 143000, 10, 20, GetUnlock(1), 4);
		// The chick's last node also releases the penguin, whose tier-0 node defaults to 2. The
		// pig's fourth season node and this node must both be mastered before it opens.
		node.unlock[0] = new sUNLOCK(ID_PENGUIN, 0, 0);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[2] = new sUNLOCK(MasterChickBorn);
		node.unlock[3] = new sUNLOCK(4, MasterChickAdmission);

		/**************************************/
		cr = SetCharacter(ID_RABBIT, 5, GetInt(KEY_LEVEL+ID_RABBIT, 0), AUTUMN, RBBT_MAX);
		lv = SetLevel(cr, 0, 65, 75, 1);
		node = SetNode(lv, 66, GetState(), 90000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterRabbitBorn);
		node.unlock[2] = new sUNLOCK(0, MasterRabbitAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3);
		node = SetNode(lv, 10, GetState(), 92000, 3, 6, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterRabbitNewStand);
		node.unlock[3] = new sUNLOCK(MasterRabbitFirstStand);
		node = SetNode(lv, 11, GetState(), 92000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterRabbitNewStand);
		node = SetNode(lv, 12, GetState(), 92000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterRabbitNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6);
		node = SetNode(lv, 30, GetState(), 94000, 10, 20, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 94000, 10, 20, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 96000, 1, 2, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterRabbitNewWalk);
		node = SetNode(lv, 11, GetState(), 96000, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterRabbitNewWalk);
		node = SetNode(lv, 12, GetState(), 96000, 1, 2, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterRabbitNewWalk);

		lv = SetLevel(cr, 4, 64, 109, 1);
		node = SetNode(lv, 69, GetState(), 97000, 1, 2, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 98000, 0, 100, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 53, 83, 3);
		node = SetNode(lv, 54, GetState(), 98000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterRabbitBorn);
		node.unlock[2] = new sUNLOCK(1, MasterRabbitAdmission);
		node = SetNode(lv, 55, GetState(), 98000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[1] = new sUNLOCK(MasterRabbitBorn);
		node.unlock[2] = new sUNLOCK(2, MasterRabbitAdmission);
		node = SetNode(lv, 56, GetState(), 98000, 5, 10, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterRabbitBorn);
		node.unlock[2] = new sUNLOCK(3, MasterRabbitAdmission);

		lv = SetLevel(cr, 7, 41, 110, 1);
		node = SetNode(lv, 41, GetState(), 100000, 0, 300, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(ID_BAMBI, 0, 0);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[2] = new sUNLOCK((int)Data.eSON.RABBIT, MasterFriendFood);

		/**************************************/
		cr = SetCharacter(ID_DUCK, 6, GetInt(KEY_LEVEL+ID_DUCK, 0), SUMMER, 7);
		// The duck has no tier-name constants. The 7 passed above is its tier count (tiers 0 to
		// 6), and the duck chick below uses the same literal.
		lv = SetLevel(cr, 0, 65, 76, 1);
		node = SetNode(lv, 66, GetState(), 120000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterDuckBorn);
		node.unlock[2] = new sUNLOCK(MasterDuckAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3);
		node = SetNode(lv, 10, GetState(), 122000, 5, 10, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterDuckNewStand);
		node.unlock[3] = new sUNLOCK(MasterDuckFirstStand);
		node = SetNode(lv, 11, GetState(), 122000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterDuckNewStand);
		node = SetNode(lv, 12, GetState(), 122000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterDuckNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6);
		node = SetNode(lv, 30, GetState(), 124000, 1, 2, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 125000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 126000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 127000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 128000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 129000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 130000, 3, 6, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterDuckNewWalk);
		node = SetNode(lv, 11, GetState(), 130000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterDuckNewWalk);
		node = SetNode(lv, 12, GetState(), 130000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterDuckNewWalk);

		lv = SetLevel(cr, 4, 42, 92, 1);
		node = SetNode(lv, 43, GetState(), 132000, 2, 4, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 134000, 0, 300, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 41, 110, 1);
		node = SetNode(lv, 41, GetState(), 135000, 0, 300, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(ID_DUCK_CHICK, 0, 0);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[2] = new sUNLOCK((int)Data.eSON.DUCK, MasterFriendFood);

		/**************************************/
		cr = SetCharacter(ID_DUCK_CHICK, 7, GetInt(KEY_LEVEL+ID_DUCK_CHICK, 0), SUMMER, 7);
		lv = SetLevel(cr, 0, 70, 77, 1);
		node = SetNode(lv, 70, GetState(), 160000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterDuckBorn);
		node.unlock[2] = new sUNLOCK(0, MasterDuckChickAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3);
		node = SetNode(lv, 10, GetState(), 170000, 5, 10, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(1, MasterDuckNewStand);
		node.unlock[3] = new sUNLOCK(MasterDuckChickFirstStand);
		node = SetNode(lv, 11, GetState(), 170000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterDuckNewStand);
		node = SetNode(lv, 12, GetState(), 170000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterDuckNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6);
		node = SetNode(lv, 30, GetState(), 172000, 1, 2, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 172000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 172000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 172000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 172000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 172000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 174000, 3, 6, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(1, MasterDuckNewWalk);
		node = SetNode(lv, 11, GetState(), 174000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterDuckNewWalk);
		node = SetNode(lv, 12, GetState(), 174000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(1, MasterDuckNewWalk);

		lv = SetLevel(cr, 4, 42, 92, 1);
		node = SetNode(lv, 43, GetState(), 176000, 2, 4, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 178000, 0, 50, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 53, 84, 4);
		node = SetNode(lv, 54, GetState(), 180000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterDuckBorn);
		node.unlock[2] = new sUNLOCK(1, MasterDuckChickAdmission);
		node = SetNode(lv, 55, GetState(), 180000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[1] = new sUNLOCK(MasterDuckBorn);
		node.unlock[2] = new sUNLOCK(2, MasterDuckChickAdmission);
		node = SetNode(lv, 56, GetState(), 180000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node.unlock[1] = new sUNLOCK(MasterDuckBorn);
		node.unlock[2] = new sUNLOCK(3, MasterDuckChickAdmission);
		node = SetNode(lv, 57, GetState(), 180000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[1] = new sUNLOCK(MasterDuckBorn);
		node.unlock[2] = new sUNLOCK(4, MasterDuckChickAdmission);

		/**************************************/
		cr = SetCharacter(ID_PENGUIN, 8, GetInt(KEY_LEVEL+ID_PENGUIN, 0), WINTER, PNGN_MAX);
		lv = SetLevel(cr, 0, 65, 78, 1);
		// Penguin tier 0 traced through _master. The first of its two releases drops the count
		// from 2 to 1, leaves the node DISABLED and queues nothing. The second brings the count to
		// 0, enables the node, moves the penguin from level 0 to 1 and queues a plain notice with
		// the penguin id.
		node = SetNode(lv, 66, GetState(), 200000, 10, 20, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(0, MasterPenguinAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3);
		node = SetNode(lv, 10, GetState(), 210000, 5, 10, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterPenguinNewStand);
		node.unlock[3] = new sUNLOCK(MasterPenguinFirstStand);
		node = SetNode(lv, 11, GetState(), 210000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterPenguinNewStand);
		node = SetNode(lv, 12, GetState(), 210000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterPenguinNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6);
		node = SetNode(lv, 30, GetState(), 230000, 1, 2, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 230000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 230000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 230000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 230000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 230000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 240000, 3, 6, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterPenguinNewWalk);
		node = SetNode(lv, 11, GetState(), 240000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterPenguinNewWalk);
		node = SetNode(lv, 12, GetState(), 240000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterPenguinNewWalk);

		lv = SetLevel(cr, 4, 42, 92, 1);
		node = SetNode(lv, 43, GetState(), 250000, 2, 4, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 260000, 0, 50, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 53, 85, 6);
		node = SetNode(lv, 54, GetState(), 270000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(1, MasterPenguinAdmission);
		node = SetNode(lv, 55, GetState(), 270000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(2, MasterPenguinAdmission);
		node = SetNode(lv, 56, GetState(), 270000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(3, MasterPenguinAdmission);
		node = SetNode(lv, 57, GetState(), 270000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(4, MasterPenguinAdmission);
		node = SetNode(lv, 58, GetState(), 270000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(5, MasterPenguinAdmission);
		node = SetNode(lv, 59, GetState(), 270000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterPenguinBorn);
		node.unlock[2] = new sUNLOCK(6, MasterPenguinAdmission);

		lv = SetLevel(cr, 7, 41, 110, 1);
		node = SetNode(lv, 41, GetState(), 280000, 0, 50, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[1] = new sUNLOCK((int)Data.eSON.PENGUIN, MasterFriendFood);

		/**************************************/
		cr = SetCharacter(ID_BAMBI, 9, GetInt(KEY_LEVEL+ID_BAMBI, 0), AUTUMN, BMBI_MAX);
		lv = SetLevel(cr, 0, 65, 79, 1);
		node = SetNode(lv, 66, GetState(), 120000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterBambiBorn);
		node.unlock[2] = new sUNLOCK(0, MasterBambiAdmission);

		lv = SetLevel(cr, 1, 19, 89, 3);
		node = SetNode(lv, 10, GetState(), 122000, 5, 10, GetUnlock(1), 4);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterBambiNewStand);
		node.unlock[3] = new sUNLOCK(MasterBambiFirstStand);
		node = SetNode(lv, 11, GetState(), 122000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterBambiNewStand);
		node = SetNode(lv, 12, GetState(), 122000, 5, 10, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterBambiNewStand);

		lv = SetLevel(cr, 2, 117, 90, 6);
		node = SetNode(lv, 30, GetState(), 124000, 1, 2, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node = SetNode(lv, 31, GetState(), 125000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 2);
		node = SetNode(lv, 32, GetState(), 126000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 3);
		node = SetNode(lv, 33, GetState(), 127000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 4);
		node = SetNode(lv, 34, GetState(), 128000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 5);
		node = SetNode(lv, 35, GetState(), 129000, 1, 2, GetUnlock(1), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 3, 23, 91, 3);
		node = SetNode(lv, 10, GetState(), 130000, 3, 6, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterBambiNewWalk);
		node = SetNode(lv, 11, GetState(), 130000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterBambiNewWalk);
		node = SetNode(lv, 12, GetState(), 130000, 3, 6, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterBambiNewWalk);

		lv = SetLevel(cr, 4, 28, 97, 3);
		node = SetNode(lv, 10, GetState(), 132000, 2, 4, GetUnlock(2), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(cr.id, lv.lv, 2);
		node.unlock[2] = new sUNLOCK(0, MasterBambiNewRun);
		node = SetNode(lv, 11, GetState(), 132000, 2, 4, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterBambiNewRun);
		node = SetNode(lv, 12, GetState(), 132000, 2, 4, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(0, MasterBambiNewRun);

		lv = SetLevel(cr, 5, 38, 101, 1);
		node = SetNode(lv, 38, GetState(), 134000, 0, 100, GetUnlock(2), 1);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);

		lv = SetLevel(cr, 6, 53, 86, 2);
		node = SetNode(lv, 54, GetState(), 140000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, 1);
		node.unlock[1] = new sUNLOCK(MasterBambiBorn);
		node.unlock[2] = new sUNLOCK(1, MasterBambiAdmission);
		node = SetNode(lv, 55, GetState(), 142000, 10, 20, GetUnlock(1), 3);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv+1, 0);
		node.unlock[1] = new sUNLOCK(MasterBambiBorn);
		node.unlock[2] = new sUNLOCK(2, MasterBambiAdmission);

		lv = SetLevel(cr, 7, 41, 110, 1);
		node = SetNode(lv, 41, GetState(), 143000, 0, 100, GetUnlock(1), 2);
		node.unlock[0] = new sUNLOCK(cr.id, lv.lv, ALL, sUNLOCK.eTYPE.GOLD_CROWN);
		node.unlock[1] = new sUNLOCK((int)Data.eSON.BAMBI, MasterFriendFood);

		// Overwrites need_point, cycle and point on every node just built, so the literal values
		// above apply only until this call. The CSV rows must follow the same order as the build.
		ReadCSV("CSV/happy_data");

		// Runs after ReadCSV, so the buckets use the CSV cycle and point values of nodes restored
		// as MASTER.
		InitCycleHappy();
	}

	// ノードの状態を取得する
	private eSTATE GetState()
	{
		// Reads the state of the node the cursor is on. A node that was never saved is DISABLED.
		return (eSTATE)GetInt(KEY_STATE+ID+"_"+Lv+"_"+N, (int)eSTATE.DISABLED);
	}

	// ノードの解放条件を取得する
	private int GetUnlock(int default_value)
	{
		// default_value is the number of releases the node needs on a fresh save. A saved count,
		// written by _master after each decrement, takes its place.
		return GetInt(KEY_UNLOCK+ID+"_"+Lv+"_"+N, default_value);
	}

	protected int GetInt(string key, int default_value)
	{
		// HasKey lets a missing key fall back to default_value; PlayerPrefs.GetInt without a
		// default would return 0.
		if(UnityEngine.PlayerPrefs.HasKey(key))
		{
			return UnityEngine.PlayerPrefs.GetInt(key);
		}

		return default_value;
	}

	// キャラセット
	private sCHARACTER SetCharacter(int id, int text, int level, Data.eSEASON season, int array_length)
	{
		// Starts a character: resets the cursor to tier 0, node 0 and allocates array_length empty
		// tiers. SetLevel must fill every one of them, because later loops walk every tier.
		ID = id;
		Lv = 0;
		N  = 0;
		character[id] = new sCHARACTER(id, text, level, season, new sNODE[array_length]);
		return character[id];
	}

	// ノードセット
	private sNODE SetLevel(sCHARACTER cr, int lv, int text, int desc, int array_length)
	{
		// Starts tier lv and resets the node index. Tiers are stored by lv, so calls could come in
		// any order, but every slot must be set.
		Lv = lv;
		N = 0;
		cr.node[lv] = new sNODE(lv, text, desc, new sNODE_DATA[array_length]);
		return cr.node[lv];
	}

	// ノードデータセット
	private sNODE_DATA SetNode(sNODE node, int text, eSTATE state, int need_point, int cycle, int point, int unlock_count, int array_length)
	{
		// N++ hands out the slot and advances the cursor. The arguments, including GetState() and
		// GetUnlock(), were already evaluated with the old N, so keys and slot agree. For example,
		// the third SetNode in a tier reads keys ending in _2 and fills data[2].
		int n = N++;
		node.data[n] = new sNODE_DATA(text, state, need_point, cycle, point, unlock_count, new sUNLOCK[array_length]);
		return node.data[n];
	}

	// 顔の向きから GUI ID にかえる
	private static readonly int[] _gFACE_TO_ID = new int[] { 1, 0, 2 };
	/// <summary>
	/// Looks up the table by the index Utils.GetFaceDir returns: 0 gives 1, 1 gives 0 and 2 gives
	/// 2. Any other index falls outside the three-entry table.
	/// </summary>
	public int FaceToID(PigAnimation.eFACE_DIR face_dir)
	{
		return _gFACE_TO_ID[Utils.GetFaceDir(face_dir)];
	}

	// GUI ID から 顔の向きにかえる
	private static readonly PigAnimation.eFACE_DIR[] _gID_TO_FACE = new PigAnimation.eFACE_DIR[] { PigAnimation.eFACE_DIR.UP, PigAnimation.eFACE_DIR.UP_L, PigAnimation.eFACE_DIR.UP_R };
	/// <summary>
	/// index must be 0 to 2: 0 is UP, 1 is UP_L and 2 is UP_R.
	/// </summary>
	public PigAnimation.eFACE_DIR IDToFace(int index)
	{
		return _gID_TO_FACE[index];
	}

	// 体の向きから GUI ID にかえる
	private static readonly int[] _gDIR_TO_ID = new int[] { 4,  5,  2, -1, 1,  3, 0 }; // CENTER = -1
	/// <summary>
	/// Indexed by the enum's int value, 0 to 6. Value 3 maps to -1, which is not a valid index for
	/// IDToDir.
	/// </summary>
	public int DirToID(ExObject.eDIR dir)
	{
		return _gDIR_TO_ID[(int)dir];
	}

	// GUI ID から 体の向きにかえる
	private static readonly ExObject.eDIR[] _gID_TO_DIR = new ExObject.eDIR[] { ExObject.eDIR.DOWNWARD_SIDE, ExObject.eDIR.DIAGONAL_DOWNWARD, ExObject.eDIR.HORIZONTAL, ExObject.eDIR.HORIZONTAL_UPWARD, ExObject.eDIR.DIAGONAL_UPWARD, ExObject.eDIR.UPWARD };
	/// <summary>
	/// index must be 0 to 5, the six directions in table order from DOWNWARD_SIDE to UPWARD.
	/// </summary>
	public ExObject.eDIR IDToDir(int index)
	{
		return _gID_TO_DIR[index];
	}

	// 歩く向きから GUI ID にかえる
	private static readonly int[,] _gWK_FACE_TO_LV = new int[,] {{ 7, 3, 5 }, { 8, 3, 6 }};
	/// <summary>
	/// id selects the row and must be 0 (pig) or 1 (little pig). The rows hold {PIG_WALK_UP,
	/// PIG_WALK_FR, PIG_WALK_DW} and {LPIG_WALK_UP, LPIG_WALK_FR, LPIG_WALK_DW}, so the result is a
	/// tier index into that character's node array.
	/// </summary>
	public int WkFaceToLv(int id, PigAnimation.eFACE_DIR face_dir)
	{
		PigAnimation.eFACE_DIR d = Utils.GetFaceCenter(face_dir);
		// Groups the centred face direction's int value in threes: 1 to 3 give column 0, 4 to 6
		// give column 1, and 7 to 9 give column 2. For example, 5 becomes (5-1)/3 = 1.
		int index = ((int)d-1)/3;
		return _gWK_FACE_TO_LV[id, index];
	}

	// 走る向きから GUI ID にかえる
	private static readonly int[,] _gRN_FACE_TO_LV = new int[,] {{ 9, 8 }, { 9, 9 }};
	/// <summary>
	/// Same grouping as WkFaceToLv, but this table has only two columns, so only values 1 to 6 are
	/// in range. Row 0 is {PIG_RUN_UP, PIG_RUN_FR}; the little pig has one run tier, LPIG_RUN_FR,
	/// in both columns.
	/// </summary>
	public int RnFaceToLv(int id, PigAnimation.eFACE_DIR face_dir)
	{
		PigAnimation.eFACE_DIR d = Utils.GetFaceCenter(face_dir);
		int index = ((int)d-1)/3;
		return _gRN_FACE_TO_LV[id, index];
	}

	// 指定したノードをマスターに設定する
	public System.Collections.ArrayList Master(int id, int level, int node)
	{
		// Collects, in entry order, the notices produced while the node's entries are applied. The
		// caller receives the list and runs any callbacks in it.
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		sNODE_DATA data = character[id].node[level].data[node];
		// The node's prior state is not checked, so every call applies all of its entries again.
		data.state = eSTATE.MASTER;

		// 保存する
		UnityEngine.PlayerPrefs.SetInt(KEY_STATE+id+"_"+level+"_"+node, (int)eSTATE.MASTER);

		// 解放条件の解除
		if(data.unlock.Length > 0)
		{
			// The node is already MASTER when its entries run, so the GOLD_CROWN and level-up
			// checks in _master count it.
			for(int i = 0;i < data.unlock.Length;i++) _master(id, level, node, data.unlock[i], list);
		}

		// 仲よしゲージが溜まっていく位置を生成する
		if(data.cycle > 0)
		{
			// Adds the node's points to its cycle bucket. cycle must not exceed 10 here, because
			// AddCycleHappy does not check the upper bound.
			AddCycleHappy(data.cycle, data.point);
		}

		// One Save covers every SetInt made by this call and by _master.
		UnityEngine.PlayerPrefs.Save();

		return list;
	}

	// 指定したノードの解放条件を解除する
	private void _master(int id, int level, int node, sUNLOCK unlock, System.Collections.ArrayList list)
	{
		// Applies one entry of the mastered node (id, level, node). Handler entries become
		// notices, and GOLD_CROWN entries check the mastered tier. Other entries decrement their
		// target's count, enable the target at 0, and then may raise a level: the target
		// character's, for another character, or the mastering character's once its tier is fully
		// mastered. Apart from the handler and crown returns, the method ends by saving the
		// mastering character's level.
		int       m_id   = unlock.id;
		int       m_lv   = unlock.lv;
		int       m_node = unlock.node;

		// The copy keeps only id and callback, so the handler reads its argument from id; lv and
		// node become -1.
		if(unlock.callback != null)
		{
			list.Add(new sUNLOCK(unlock.id, unlock.callback));
			return;
		}

		// Looked up before the type check. Crown entries name the mastering tier itself, so this
		// lookup stays in range for them too.
		sNODE m_level = character[m_id].node[m_lv];

		// 王冠
		if(unlock.type == sUNLOCK.eTYPE.GOLD_CROWN)
		{
			// Checks the mastered node's own tier, not the entry's target. A single node that is
			// not MASTER ends the call with no notice and no level save.
			for(int i = 0;i < character[id].node[level].data.Length;i++)
			{
				if(character[id].node[level].data[i].state != eSTATE.MASTER)
				{
					return;
				}
			}

			list.Add(new sUNLOCK(id, level, -1, sUNLOCK.eTYPE.GOLD_CROWN));
			return;
		}

		// ALL decrements every node of the target tier. For example, the little pig's tier 13
		// sends ALL to tier 14: each of the four counts goes from 1 to 0, and all four nodes turn
		// ENABLED in this one call.
		if(m_node == ALL)
		{
			for(int i = 0;i < m_level.data.Length;i++)
			{
				m_level.data[i].unlock_count--;
				// 保存する
				UnityEngine.PlayerPrefs.SetInt(KEY_UNLOCK+m_id+"_"+m_lv+"_"+i, m_level.data[i].unlock_count);
				// Enabling happens only on the exact step to 0, and it overwrites the node's
				// previous state both in memory and in PlayerPrefs.
				if(m_level.data[i].unlock_count == 0)
				{
					m_level.data[i].state = eSTATE.ENABLED;
					// 保存する
					UnityEngine.PlayerPrefs.SetInt(KEY_STATE+m_id+"_"+m_lv+"_"+i, (int)eSTATE.ENABLED);
				}
			}
		}
		else
		{
			// Single-node release, persisted the same way. A count restored from PlayerPrefs
			// continues from its saved value.
			m_level.data[m_node].unlock_count--;
			// 保存する
			UnityEngine.PlayerPrefs.SetInt(KEY_UNLOCK+m_id+"_"+m_lv+"_"+m_node, m_level.data[m_node].unlock_count);
			if(m_level.data[m_node].unlock_count == 0)
			{
				m_level.data[m_node].state = eSTATE.ENABLED;
				// 保存する
				UnityEngine.PlayerPrefs.SetInt(KEY_STATE+m_id+"_"+m_lv+"_"+m_node, (int)eSTATE.ENABLED);
			}
		}

		// 通知をつくる
		if(id != m_id) // 別のキャラが解放した
		{
			// Cross-character release. The target character changes only once node 0 of the target
			// tier is ENABLED, so partial releases queue no notice.
			if(m_level.data[0].state == eSTATE.ENABLED)
			{
				// A character at level 0 is revealed: its level becomes 1 and a plain notice
				// carrying only the character id is queued.
				if(character[m_id].level == 0)
				{
					character[m_id].level = 1;
					list.Add(new sUNLOCK(unlock.id, -1, -1));
				}
				else if(character[m_id].level < m_lv+1)
				{
					// Otherwise the level rises by one while it is below target tier + 1. Three
					// notices are then queued in order: CHANGE_CHAR, LEVEL_UP, and a plain notice
					// for the target tier.
					character[m_id].level++;
					list.Add(new sUNLOCK(m_id, unlock.lv, -1, sUNLOCK.eTYPE.CHANGE_CHAR));
					list.Add(new sUNLOCK(m_id, unlock.lv, -1, sUNLOCK.eTYPE.LEVEL_UP));
					list.Add(new sUNLOCK(unlock.id, unlock.lv, -1));
				}
				// 保存する
				UnityEngine.PlayerPrefs.SetInt(KEY_LEVEL+m_id, character[m_id].level);
			}
		}
		else
		{
			// Same character and same tier: queues a plain notice for the released sibling.
			if(unlock.lv == level) // 同じレベル
			{
				list.Add(new sUNLOCK(unlock.id, unlock.lv, unlock.node));
			}
			else
			{
				// Release into another tier of the same character: the level rises only when every
				// node of the mastered tier is MASTER. For example, mastering pig tier 0 node 1
				// before node 2 leaves the level at 1, and mastering node 2 then raises it to 2.
				bool level_up = true;
				for(int i = 0;i < character[id].node[level].data.Length;i++)
				{
					if(character[id].node[level].data[i].state != eSTATE.MASTER)
					{
						level_up = false;
					}
				}
				// The level only rises up to target tier + 1, so a repeated level-up check aimed
				// at the same target leaves it unchanged.
				if(level_up && character[id].level < m_lv+1)
				{
					character[id].level++;
					// The notices carry the new level minus one, the index of the tier just
					// opened: level 2 reports tier 1.
					if(character[id].level < character[id].node.Length+1) // レベルは無限にあがるわけじゃない
					{
						list.Add(new sUNLOCK(unlock.id, character[id].level-1, -1, sUNLOCK.eTYPE.LEVEL_UP));
						list.Add(new sUNLOCK(unlock.id, unlock.lv, -1));
					}
				}
			}
		}

		// 保存する
		UnityEngine.PlayerPrefs.SetInt(KEY_LEVEL+id, character[id].level);
	}

	// 一時的に無効状態にする
	public void Suspend(int id, int lv, int node)
	{
		// Changes memory only. PlayerPrefs keep the saved state, so the next InitCharacterData
		// restores it.
		TemporaryState(id, lv, node, eSTATE.DISABLED);
	}

	// 一時的に無効状態から有効になる
	public void Resume(int id, int lv, int node)
	{
		// Sets every node in scope to ENABLED whatever its prior state, including MASTER nodes and
		// nodes never released. Saved states are left untouched.
		TemporaryState(id, lv, node, eSTATE.ENABLED);
	}

	private void TemporaryState(int id, int lv, int node, eSTATE state)
	{
		// The scope widens with each ALL: one node, then the whole tier lv, then every tier of
		// character id, then every character. id is needed in every branch except the last.
		if(node != ALL)
		{
			character[id].node[lv].data[node].state = state;
		}
		else if(lv != ALL)
		{
			for(int i = 0;i < character[id].node[lv].data.Length;i++)
			{
				character[id].node[lv].data[i].state = state;
				Log(id+" "+lv+" "+i+" "+character[id].node[lv].data[i].state);
			}
		}
		else if(id != ALL)
		{
			for(int i = 0;i < character[id].node.Length;i++)
			{
				for(int n = 0;n < character[id].node[i].data.Length;n++)
				{
					character[id].node[i].data[n].state = state;
				}
			}
		}
		else
		{
			// Walks ids 0 to ID_MAX-1, so every character slot must have been built.
			for(int i = 0;i < ID_MAX;i++)
			{
				for(int j = 0;j < character[i].node.Length;j++)
				{
					for(int n = 0;n < character[i].node[j].data.Length;n++)
					{
						character[i].node[j].data[n].state = state;
					}
				}
			}
		}
	}

	public void InitCycleHappy()
	{
		// Only master_count is reset here; the buckets are added to as they stand.
		master_count = 0;
		for(int i = 0;i < ID_MAX;i++)
		{
			sCHARACTER c = character[i];
			for(int l = 0;l < c.node.Length;l++)
			{
				sNODE n = c.node[l];
				for(int j = 0;j < n.data.Length;j++)
				{
					sNODE_DATA d = n.data[j];
					// Mastered nodes with cycle 0, or a cycle above 10, are skipped and are not
					// counted in master_count either.
					if(d.state == eSTATE.MASTER && d.cycle > 0 && d.cycle <= 10)
					{
						cycle_happy[d.cycle-1] += d.point;
						master_count++;
					}
				}
			}
		}
	}

	public void AddCycleHappy(int sec, int happy)
	{
		// sec is 1-based, so cycle 1 fills slot 0. Unlike InitCycleHappy this has no range check,
		// so sec must be 1 to 10.
		cycle_happy[sec-1] += happy;
		master_count++;
	}

	public int HappyByElapse(int elapse_time)
	{
		int happy = 0;
		// Counts whole 10-unit windows only: an elapse of 39 gives 3 windows, the same as 30.
		int cycle = elapse_time / 10;
		for(int i = 0;i < 10;i++)
		{
			// Slot i holds nodes with cycle i+1, weighted by how many such cycles fit in 10 using
			// integer division, which gives weights 10, 5, 3, 2, 2, 1, 1, 1, 1, 1. For example,
			// slot 0 = 1 and slot 4 = 5 give 1*10 + 5*2 = 20 per window; an elapse of 35 is 3
			// windows, so the result is 60.
			happy += cycle_happy[i] * (10/(i+1));
		}
		happy *= cycle;
		return happy;
	}

	/**
	 * CSVの読み込み
	 * @param　path　CSVファイルのfile path
	 */
	private void ReadCSV( string path)
	{
		// Column indices within each CSV row. Any later columns are still parsed but not used.
		const int INDEX_NEED_POINT      = 0; // 解放するのに必要なポイント
		const int INDEX_CYCLE           = 1; // 仲よしゲージが溜まるまでの時間
		const int INDEX_POINT           = 2; // 仲よしゲージが溜まる量

		int[,] CSV;
		// Loads from Unity Resources by a path without extension. A missing asset leaves csvFile
		// null, and the next line then throws.
		TextAsset csvFile = Resources.Load(path) as TextAsset;
		string txt = csvFile.text;

		StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries;
		// Splitting on both \r and \n with empty entries removed handles CRLF and LF files and
		// drops blank lines, so row i is the i-th non-empty line.
		string[] lines = txt.Split(new Char[]{'\r', '\n'}, options);
		char[]   sep   = new Char[]{','};
		int column_length    = lines.Length;
		// The column count comes from the first line. Every line needs at least that many cells,
		// and every cell must parse as an integer, so the file has no header line.
		int line_length = lines[0].Split(sep, options).Length;
		CSV = new int[column_length, line_length];
		for(int i = 0;i < column_length;i++)
		{
			for(int j = 0;j < line_length;j++)
			{
				string[] cells = lines[i].Split(sep, options);
				CSV[i,j] = int.Parse(cells[j]);
			}
		}

		Log("CSV : line="+column_length+", column="+line_length);

		int add_count = 0;
		// Rows are handed out in build order: character 0 to 9, then tier, then node. The pig's 43
		// nodes take rows 0 to 42, so the little pig's first node reads row 43, and the file needs
		// at least one row per node.
		for(int id = 0;id < ID_MAX;id++)
		{
			sCHARACTER c = character[id];
			for(int l = 0;l < c.node.Length;l++)
			{
				sNODE n = c.node[l];
				for(int j = 0;j < n.data.Length;j++)
				{
					sNODE_DATA d = n.data[j];
					d.need_point = CSV[add_count, INDEX_NEED_POINT];
					d.cycle      = CSV[add_count, INDEX_CYCLE     ];
					d.point      = CSV[add_count, INDEX_POINT     ];
					add_count++;
				}
			}
		}
	}

	/**
	 * 仲良しの顔を解放する
	 * @param pm PigManager
	 */
	public static void _masterFriendFace(PigManager pm, sUNLOCK unlock, Chick chick, Chick.eFACE_TABLE t)
	{
		// Only builds the face table; pm and unlock are unused here. Neither this nor the handlers
		// that call it call UnlockRemove or UnlockCallback.
		chick.CreateFaceTable(t);
	}

	/*--- 条件成立時に呼ばれるハンドラ ---*/

	public static void MasterParentPigStandup(PigManager pm, sUNLOCK unlock)
	{
		// Calls neither UnlockRemove nor UnlockCallback; MasterLittlePigStandup behaves the same
		// way.
		pm._parent_pig.HiberToStandup();
	}

	public static void MasterBGM(PigManager pm, sUNLOCK unlock)
	{
		// The effect comes first, then UnlockRemove with the same notice and UnlockCallback on
		// pm._status. The handlers below repeat this pattern unless noted.
		pm._bgm.PlayBGM1();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}

	public static void MasterParentPigOink(PigManager pm, sUNLOCK unlock)
	{
		pm._parent_pig.PlayOink(0, 1, 1);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}

	public static void MasterParentPigNewStand(PigManager pm, sUNLOCK unlock)
	{
		pm._parent_pig.CreateStayFacePattern();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterParentPigNewWalk(PigManager pm, sUNLOCK unlock)
	{
		pm._parent_pig.CreateWalkFacePattern();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterParentPigNewRun(PigManager pm, sUNLOCK unlock)
	{
		pm._parent_pig.CreateRunFacePattern();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterParentPigNewSitting(PigManager pm, sUNLOCK unlock)
	{
		pm._parent_pig.CreateSittingFacePattern();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterParentPigSleep(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterParentPigSleep");
		// Starts sleepiness and steps it eight times, then saves Data before the notice is
		// removed.
		pm.d.StartSleepy();
		for(int i = 0;i < 8;i++)
		{
			pm.d.Sleepy();
		}
		pm.d.Save();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterLittlePigStandup(PigManager pm, sUNLOCK unlock)
	{
		// Acts on the first little pig only. Like MasterParentPigStandup, it calls neither
		// UnlockRemove nor UnlockCallback.
		LittlePig lp = pm._parent_pig._little_pig[0] as LittlePig;
		lp.HiberToStandup();
	}

	public static void MasterLittlePigNewStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterLittlePigNewStand");
		// Applies to every little pig in the list at the time of the call; pigs added later are
		// not covered by it.
		for(int i = 0;i < pm._parent_pig._little_pig.Count;i++)
		{
			LittlePig lp = pm._parent_pig._little_pig[i] as LittlePig;
			lp.CreateStayFacePattern();
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterLittlePigNewWalk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterLittlePigNewWalk");
		for(int i = 0;i < pm._parent_pig._little_pig.Count;i++)
		{
			LittlePig lp = pm._parent_pig._little_pig[i] as LittlePig;
			lp.CreateWalkFacePattern();
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterLittlePigNewRun(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterLittlePigNewRun");
		for(int i = 0;i < pm._parent_pig._little_pig.Count;i++)
		{
			LittlePig lp = pm._parent_pig._little_pig[i] as LittlePig;
			lp.CreateRunFacePattern();
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterLittlePigNewSitting(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterLittlePigNewSitting");
		for(int i = 0;i < pm._parent_pig._little_pig.Count;i++)
		{
			LittlePig lp = pm._parent_pig._little_pig[i] as LittlePig;
			lp.CreateSittingFacePattern();
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterLittlePigBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterLittlePigBorn");
		// Each Born handler passes its own fixed Data.eSON to UpdateBorn and ignores the notice's
		// id; the little pig's handler uses eSON.PIG.
		pm.d.UpdateBorn(Data.eSON.PIG);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterButterflyBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterButterflyBorn");
		pm.d.UpdateBorn(Data.eSON.BUTTERFLY);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterChickBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterChickBorn");
		pm.d.UpdateBorn(Data.eSON.CHICK);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterDuckBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckBorn");
		pm.d.UpdateBorn(Data.eSON.DUCK);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterRabbitBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterRabbitBorn");
		pm.d.UpdateBorn(Data.eSON.RABBIT);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterPenguinBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterPenguinBorn");
		pm.d.UpdateBorn(Data.eSON.PENGUIN);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterBambiBorn(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterBambiBorn");
		pm.d.UpdateBorn(Data.eSON.BAMBI);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterLittlePigAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterLittlePigAdmission");
		// The notice id, 0 to 9 from the little pig's tiers 0 and 15, is passed straight to
		// AdmissionLittlePig.
		pm.AdmissionLittlePig(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterMilk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterMilk");
		// Acts only when sleepiness is above 3: it wakes the data, sets the pig's stomach to 40
		// and calls DecreaseStomach before saving. The notice is removed either way.
		if(pm.d.sleepiness > 3)
		{
			pm.d.NotSleepy(); // 熟睡が覚めた
			pm.d.stomach[(int)Data.eSON.PIG] = 40;
			pm.d.DecreaseStomach(Data.eSON.PIG);
			pm.d.Save();
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterParentFood(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterParentFood");
		// Shows the MODE_3 tab icon, enables GRASS food and saves before removing the notice.
		pm.FirstAppearIcon(PigManager.eTAB.MODE_3);
		pm.d.EnableFood(Data.eFOOD_TYPE.GRASS);
		pm.d.Save();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterSeason(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterSeason");
		// The season is set only while the save is still at eSEASON.NONE. Once it is set, later
		// season nodes change nothing but are still removed.
		if(pm.d.season == Data.eSEASON.NONE)
		{
			Utils.Log("ChangeSeason");
			Data.eSEASON new_season = (Data.eSEASON)unlock.id;
			pm.d.SetSeason(new_season);
			pm.d.Save();
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterAllSeason(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterAllSeason");
		// The MODE_4 icon appears only if IsValidCollection is true at the time this notice is
		// handled.
		if(pm.d.IsValidCollection())
		{
			pm.FirstAppearIcon(PigManager.eTAB.MODE_4);
		}
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterButterflyAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterButterflyAdmission");
		pm.AdmissionButterfly(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterChickenAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterChickenAdmission");
		pm.AdmissionHiberChicken();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterChickAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterChickAdmission");
		// A chick index n above 1 prepares face tables on pm._chick[n+1], so index 2 uses
		// _chick[3] and index 4 uses _chick[5]. Indices 0 and 1 skip this step. The tables are
		// built before AdmissionHiberChick runs.
		if(unlock.id > 1) // 長男と長女以降おなじなので、片方だけのインスタンスを生成する
		{
			(pm._chick[unlock.id+1] as Chick).CreateFaceTable(Chick.eFACE_TABLE.STAY);
			(pm._chick[unlock.id+1] as Chick).CreateFaceTable(Chick.eFACE_TABLE.WALK);
		}
		pm.AdmissionHiberChick(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterDuckAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckAdmission");
		pm.AdmissionHiberDuck();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterDuckChickAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckChickAdmission");
		if(unlock.id > 1) // 長男と長女以降おなじなので、片方だけのインスタンスを生成する
		{
			(pm._duck[unlock.id+1] as Chick).CreateFaceTable(Chick.eFACE_TABLE.STAY);
			(pm._duck[unlock.id+1] as Chick).CreateFaceTable(Chick.eFACE_TABLE.WALK);
		}
		pm.AdmissionHiberDuckChick(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterRabbitAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterRabbitAdmission");
		// No offset here: rabbit index n, for n above 0, uses pm._rabbit[n].
		if(unlock.id > 0) // 長男と長女以降おなじなので、片方だけのインスタンスを生成する
		{
			(pm._rabbit[unlock.id] as Chick).CreateFaceTable(Chick.eFACE_TABLE.STAY);
			(pm._rabbit[unlock.id] as Chick).CreateFaceTable(Chick.eFACE_TABLE.WALK);
		}
		pm.AdmissionHiberRabbit(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterPenguinAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterPenguinAdmission");
		if(unlock.id > 0) // 長男と長女以降おなじなので、片方だけのインスタンスを生成する
		{
			(pm._penguin[unlock.id] as Chick).CreateFaceTable(Chick.eFACE_TABLE.STAY);
			(pm._penguin[unlock.id] as Chick).CreateFaceTable(Chick.eFACE_TABLE.WALK);
		}
		pm.AdmissionHiberPenguin(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterBambiAdmission(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterBambiAdmission");
		if(unlock.id > 0) // 長男と長女以降おなじなので、片方だけのインスタンスを生成する
		{
			(pm._bambi[unlock.id] as Chick).CreateFaceTable(Chick.eFACE_TABLE.STAY);
			(pm._bambi[unlock.id] as Chick).CreateFaceTable(Chick.eFACE_TABLE.WALK);
		}
		pm.AdmissionHiberBambi(unlock.id);
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterChickenFirstStand(PigManager pm, sUNLOCK unlock)
	{
		// The chicken's first-stand handler uses pm._chick[0] and the chick's uses _chick[1].
		// These are the same indices the two tables pass as ids to MasterChickNewStand and
		// MasterChickNewWalk.
		Utils.Log("MasterChickenFirstStand");
		(pm._chick[0] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterChickFirstStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterChickFirstStand");
		(pm._chick[1] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterDuckFirstStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckFirstStand");
		(pm._duck[0] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterDuckChickFirstStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckChickFirstStand");
		(pm._duck[1] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterRabbitFirstStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterRabbitFirstStand");
		(pm._rabbit[0] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterPenguinFirstStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterPenguinFirstStand");
		(pm._penguin[0] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterBambiFirstStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterBambiFirstStand");
		(pm._bambi[0] as Chick).SetNextBehavior();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
	public static void MasterChickNewStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterChickenNewStand");
		// unlock.id picks the Chick in pm._chick: 0 comes from the chicken's table and 1 from the
		// chick's.
		_masterFriendFace(pm, unlock, pm._chick[unlock.id] as Chick, Chick.eFACE_TABLE.STAY); // 立ち顔を生成（向き付き）
	}
	public static void MasterChickNewWalk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterChickNewWalk");
		_masterFriendFace(pm, unlock, pm._chick[unlock.id] as Chick, Chick.eFACE_TABLE.WALK); // 歩き顔を生成（向き付き）
	}
	public static void MasterDuckNewStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckNewStand");
		// Same scheme for pm._duck: 0 comes from the duck's table and 1 from the duck chick's.
		_masterFriendFace(pm, unlock, pm._duck[unlock.id] as Chick, Chick.eFACE_TABLE.STAY); // 立ち顔を生成（向き付き）
	}
	public static void MasterDuckNewWalk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterDuckNewWalk");
		_masterFriendFace(pm, unlock, pm._duck[unlock.id] as Chick, Chick.eFACE_TABLE.WALK); // 歩き顔を生成（向き付き）
	}
	public static void MasterRabbitNewStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterRabbitNewStand");
		// The rabbit, penguin and bambi tables pass id 0, so these face handlers act on element 0
		// of their lists.
		_masterFriendFace(pm, unlock, pm._rabbit[unlock.id] as Chick, Chick.eFACE_TABLE.STAY); // 立ち顔を生成（向き付き）
	}
	public static void MasterRabbitNewWalk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterRabbitNewWalk");
		_masterFriendFace(pm, unlock, pm._rabbit[unlock.id] as Chick, Chick.eFACE_TABLE.WALK); // 歩き顔を生成（向き付き）
	}
	public static void MasterPenguinNewStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterPenguinNewStand");
		_masterFriendFace(pm, unlock, pm._penguin[unlock.id] as Chick, Chick.eFACE_TABLE.STAY); // 立ち顔を生成（向き付き）
	}
	public static void MasterPenguinNewWalk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterPenguinNewWalk");
		_masterFriendFace(pm, unlock, pm._penguin[unlock.id] as Chick, Chick.eFACE_TABLE.WALK); // 歩き顔を生成（向き付き）
	}
	public static void MasterBambiNewStand(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterBambiNewStand");
		_masterFriendFace(pm, unlock, pm._bambi[unlock.id] as Chick, Chick.eFACE_TABLE.STAY); // 立ち顔を生成（向き付き）
	}
	public static void MasterBambiNewWalk(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterBambiNewWalk");
		_masterFriendFace(pm, unlock, pm._bambi[unlock.id] as Chick, Chick.eFACE_TABLE.WALK); // 歩き顔を生成（向き付き）
	}
	public static void MasterBambiNewRun(PigManager pm, sUNLOCK unlock)
	{
		Utils.Log("MasterBambiNewRun");
		// The bambi is the only friend given a run face handler, and its tier 4 passes id 0.
		_masterFriendFace(pm, unlock, pm._bambi[unlock.id] as Chick, Chick.eFACE_TABLE.RUN); // 走り顔を生成（向き付き）
	}
	public static void MasterFriendFood(PigManager pm, sUNLOCK unlock)
	{
		// The id field holds a Data.eSON value.
		Data.eSON son = (Data.eSON)unlock.id;
		Utils.Log("MasterFriendFood : "+son.ToString());
		// Sets the friend's stomach to 20, indexed by the eSON value held in id, before calling
		// DecreaseStomach.
		pm.d.stomach[(int)son] = 20;
		pm.d.DecreaseStomach(son);
		Data.eFOOD_TYPE type = Data.eFOOD_TYPE.NONE;
		// PENGUIN gets FISH, and CHICK, DUCK, RABBIT and BAMBI get BAIT. Any other eSON leaves
		// NONE, so no food is enabled, but the stomach change above still applies.
		if(son == Data.eSON.PENGUIN)
		{
			type = Data.eFOOD_TYPE.FISH;
		}
		else if(son == Data.eSON.CHICK || son == Data.eSON.DUCK || son == Data.eSON.RABBIT || son == Data.eSON.BAMBI)
		{
			type = Data.eFOOD_TYPE.BAIT;
		}

		if(type != Data.eFOOD_TYPE.NONE)
		{
			pm.d.EnableFood(type);
			// When the MODE_3 tab is showing, the icon is refreshed at once; on any other tab only
			// Data records the newly enabled food.
			if(pm._tab == PigManager.eTAB.MODE_3)
			{
				pm._food.FoodUnlock(type); // えさ選択画面なら、その場でアイコンを更新する
			}
		}
		pm.d.Save();
		pm._status.UnlockRemove(unlock);
		pm._status.UnlockCallback();
	}
}
