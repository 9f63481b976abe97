/// <summary>
/// Shared enumerations and two small structs for language, text category, dialog, item, equipment,
/// skill, shop, quest, ad-result and event types. Many enums end in MAX, which acts as a member
/// count or an upper bound. Several enums declare aliases that share one numeric value, so a switch
/// cannot list both names as separate cases. Explicit starting values keep some ranges apart, such
/// as equipment positions 1 to 9 against inventory positions from 100.
/// </summary>
public enum eLANGUAGE_TYPE
{
    KOREA = 0,
    ENGLISH = 1,
    JAPAN = 2,
    GERMAN = 3,
    RUSSIAN = 4,
    VIETNAMESE = 5,
    SPANISH = 6,
    INDONESIAN = 7,
    CHINESS = 8,
    THAI = 9,
    PORTUGUESE = 10,
    FRENCH = 11,

    /// <summary>
    /// MAX is 12, the count of the languages above, because they run from 0 to 11 with no gaps.
    /// </summary>
    MAX = 12
}

public enum eTEXT
{
    CHAR_INFO,            //캐릭터 정보
    INTERFASE,            //InterFase
    ITEM_INFO,            //아이템 정보
    OPTION_TYPE_INFO,
    NOTIFY,               //알림 메세지
    BATTLE,               //전투원정 
    QUEST,                //퀘스트

    /// <summary>
    /// MAX equals 7, the number of text categories, because the values start at 0.
    /// </summary>
    MAX
}

public enum eTEXT_COLLOR
{
    NORMAL,
    RED
}

public enum eMESSAGE_BOX_TYPE
{
    ONE_BUTTON,
    YES_NO,
    FIRST_SECOND_CANCEL,
    /// <summary>
    /// OK and ONE_BUTTON are both 0, so ToString on that value may return either name.
    /// </summary>
    OK = ONE_BUTTON
}

public enum eSCENE
{
    LOBBY,
    PLAYER
}

public enum eLAYER
{
    /// <summary>
    /// BACKGROUND starts at 8, so PLAYER1 is 9, PLAYER2 is 10 and WEAPON is 11. These values fall
    /// in Unity's user-defined layer range, and changing the 8 shifts all four.
    /// </summary>
    BACKGROUND = 8,
    PLAYER1,
    PLAYER2,
    WEAPON,
}

public enum eOBJECT_TYPE
{
    NONE = 0,
    SOLDIER,
    MONSTER,
    OBJECT
}

public enum eCOMMAND_TYPE
{
    NONE = 0,
    LEFT,
    RIGHT,
    UP,
    DOWN,
    MAX
}

public enum eSTAGE_TYPE
{
    /// <summary>
    /// Values start at 1, so VERY_HARD is 5 and no member is 0. The default value of this enum, 0,
    /// therefore matches none of the members.
    /// </summary>
    VERY_EASY = 1,
    EASY,
    NORMAL,
    HARD,
    VERY_HARD
}

public enum eQUEST_TYPE
{
    NONE = 0,
    MAIN,
    CONTINUE,
    MAX
}

public enum eSKILL_OWNER 
{
    PLAYER = 0,
    ENEMY
}

public enum ePARENT_OBJ_TYPE
{
    OBJ = 0,
    AUDIO,
    LOW,
    MIDDLE,
    TOP,
    EFFECT,
    GROUND
}

public enum eDLG_TYPE
{
    /// <summary>
    /// Dialog IDs are implicit, so inserting a member renumbers every one after it. The inline
    /// markers split them into a block from GAME_LOGO_DLG to MESSAGEBOX_DLG and a block from
    /// PLAY_BASE_DLG onward.
    /// </summary>
    NONE = 0,//__Start Dlg ===========

    GAME_LOGO_DLG, 
    COMPANY_LOGO_DLG,
    LOADING_DLG,
    EVENT_CODE_DLG,	

    SETTING_DLG,
    GAME_END_DLG,

    MESSAGEBOX_DLG, //__End Singleton Dlg 

    PLAY_BASE_DLG,	//__Start PlayBase ======================

    PRODUCTION_DLG,
    INN_DLG,
    BARRACK_DLG,
    DUNGEON_DLG,
    SHOP_DLG,	//```````````````````````````상점		
    SOLDIER_LIST_DLG,
    PRODUCT_RESULT_DLG,	//~~~~~~~~~~~~~~~~~~ 생산결과
    CUR_PRODUCTION_INFO_DLG,

    BOTTOM_MENU_DLG,
    INVENTORY_DLG,	//``````````````````````인벤토리
    ITEMINFO_DLG,
    ITEM_REINFORCE_DLG,	//강화
	ITEMBEAK_DLG, //분해
	LEGEND_PRODUCT_DLG, //전설등급 제작
	LEGEND_PRODUCT_LIST_DLG, //전설등급 제작 목록

    SOLDIER_INFO_DLG,//                    //용병정보
    SOLDIER_EVOLUTION_DLG,//               //용병진화

    DUNGEON_DETAIL_DLG,

    SMITHYBACKGROUND_DLG,

    QUEST_DLG,
    BATTLEROOM_DLG,

    EDITORBASE_DLG,
    SHOP_POPUP,

    DRATALIALOGO_DLG, 

    _2048WORLDMAP_DLG,
    _2048START_DLG,
    _2048GAME_END_DLG,
    _2048LEVELUP_DLG,
    _2048PLAYER_TITLE_GET_DLG,
    _2048OPENING_DLG,
    _2048LOADING_DLG,
    _2048SHOP_DLG,
    _2048_SHOP_PACKAGE_DLG,
    _2048SHOP_REWARD_ADS_PASS_DLG,
    _2048SHOP_ADS_REMOVE_DLG,
    _2048GAMEOVER_DLG,
    _2048MENU_DLG,
    _2048BOMB_DLG,
    _2048CHALLENGE_DLG,
    _2048PLAYER_TITLE_DLG,
    _2048CHALLENG_COMPLETE_DLG,
    _2048MISSION_CLEAR_EFFECT_DLG,
    _2048TUTORIAL_DLG, 
    _2048PROLOGUE_DLG,
    _2048LEVELUP_PACKAGE_DLG,
    _2048CASHITEM_RESULT_DLG,
    _2048MAP_BUY_MESSAGE_DLG, 
    _2048MAIL_BOX_DLG,
    _2048MAILBOX_POPUP_DLG,
    _2048BLOCK_LIST_DLG,
    _2048PLAY_TUTORIAL_DLG,
    _2048MY_INFO_DLG,
    _2028STAR_RESULT_DLG,
    _2048_MISSION_START_DLG,
    _2048GAMBLE_DLG,
    _2048SPACESHIP_DLG,
    _2048SPACESHIP_GET_DLG,
    _2048COMPOSE_DLG,
    _2048DailyAccessReward_DLG,
    _2048COMBO_TITLE_DLG_FX,

    //__End PlayBase ======================
}

public enum eOPEN_TYPE
{
    NONE = 0, 
    CAN_INSERT_DUNGEON, // 신대륙
    MAX
}

public enum eSERVICE_TYPE
{
	COMMON = 0,
    BRIVENIX_ANDROID_GLOBAL,
    PRISONER,
	MAX
}

public enum eSHOP_ICON
{
    BOMB = 0,
    AUTO,
    UPGRADE,
    POTION,
    GOLD,
    GEM,
    HEART,
	MAX
}

public enum eSHOP_TYPE
{
    BARRACK = 0,
    INVENTORY,
    MAX
}
public enum eSHOP_PAYMENT_TYPE
{
    CASH =0,
    GEM,
    MAX
}

public enum eAIRPORT_TYPE
{
    GOLD = 0,
    BUFF,
    GEM
}

public enum eSUPPLIES_TYPE
{
    NONE = 0,
    MAKING,
    CASH,
    GOLD,
    MAX
}

public enum ePAY_TYPE
{
    NONE = 0,
    GOLD,
    GEM
}

public enum ePRODUCT_LIST
{
    PRODUCT = 0, //생산
    ATTACK_POWER, //공격력
    ADD_CRITICAL_RATE, //치명타 확률
    ADD_CRITICAL_DAMAGE, //치명타 데미지
    CLICK_GOLD, //클릭 골드
    ADD_ITEMGRADE, //등급업
    INN,
    SMALL_SMITH,
    MEDIUM_SMITH,
    LARGE_SMITH,
    MAX
}

public enum ePRODUCT_CONSTANT_TYPE
{
    NONE = 0,
    BASE_ATTACK,
    ADD_ATTACK,
    NEEDGOLD_PRODUCT,
    MAX
}

public enum eTRIBE_TYPE
{
	NONE = 0,
	HUMAN,
	ELF,
	ORC,
	MONSTER,
	UNDEAD,
	DWARF,
	MAX
}

public enum eATTACK_TYPE
{
    MELEE_PHYSICS = 0,
    RANGE_PHYSICS,
    MELEE_MAGIC,
    RANGE_MAGIC,
    MAX
}

public enum eSPINE_OBJECT_TYPE
{
    CHAR = 0,
    EFFECT
}

public enum eAUDIO_TYPE
{
	SFX = 0,
	BGM,
	AMBIENT,
	UI,
	VOICE,
	SYSTEM,
	GAME_DRAMA,
	ENVIRONMENT,
	TOTAL,
	/// <summary>
	/// MAX is an alias of TOTAL, and both equal 8, the count of the audio types from SFX to
	/// ENVIRONMENT.
	/// </summary>
	MAX = TOTAL
}

public enum eITEM_PART
{
    NONE = 0,
    WEAPON,
    SUBWEAPON,
    ARMOR,
    MATERIAL,
    BOX,
    SUPPLIES,
    MAX  
}

public enum eITEM_TYPE
{
    /// <summary>
    /// NONE is -1, so DAGGER starts at 0. WEAPON_MAX (6) and ARMOR_MAX (14) mark the ends of the
    /// ranges: weapons run from 0 up to 5, armor pieces run from 7 to 13, and BOX through SUPPLIES
    /// are 15 to 17.
    /// </summary>
    NONE = -1,

    DAGGER,
    BIGSWORD,
    SWORD,
    AXE,
    BOW,
    STAFF,
    WEAPON_MAX,  

    HELMET,
    NECK,
    SHIELD,
    ARMOR,
    RING,
    BOOTS,
    GLOVE,
    ARMOR_MAX,  

    BOX,  
    JEWEL,    
    SUPPLIES,
    MAX    
}

public enum eINVEN_TYPE
{
    NONE = -1,
    ARMOR,
    WEAPON,
    ACCESSORY,
    ARTIFACT,
    ETC,
    MAX
}

public enum eITEM_GRADE
{
    NONE = 0,
    NORMAL,
    MAGIC,
    RARE,
    EPIC,
    LEGEND,
    MAX
}

public enum eEQUIP_TYPE
{
    NONE = 0,
    HELMET,
    NECK,
    WEAPON,
    SUBWEAPON,
    ARMOR,
    RING,
    BOOTS,
    GLOVE,
    MAX
}

public enum eITEM_POSTYPE
{
	NONE = 0,
    EQUIP_HELMET,
    EQUIP_NECK,
    EQUIP_WEAPON,
    EQUIP_SUBWEAPON,
    EQUIP_ARMOR,
    EQUIP_RING,
    EQUIP_BOOTS,
    EQUIP_GLOVE,
    /// <summary>
    /// EQUIP_HELMET through EQUIP_GLOVE (1 to 8) equal the matching eEQUIP_TYPE values, so casting
    /// between the two enums keeps the slot. EQUIP_MAX is 9, the value it would take implicitly
    /// anyway.
    /// </summary>
    EQUIP_MAX = 9,
    
    /// <summary>
    /// The jump to 100 keeps inventory positions clear of the equipment values 1 to 9. INVEN_ARMOR
    /// through INVEN_ACCESSORY are 100 plus the matching eINVEN_TYPE value, but INVEN_ETC is 103
    /// while eINVEN_TYPE.ETC is 4.
    /// </summary>
    INVEN_ARMOR = 100,
    INVEN_WEAPON,
    INVEN_ACCESSORY,
    INVEN_ETC,
}

public enum eCAN_EQUIP_LOG
{
    OK = 0,
    FAIL,
    FAIL_EXIST_EQUIP_LIMIT,
    FAIL_LIMIT_EXIST_EQUIP
}

public enum eMAP_OBJ_TEXTURE_TYPE 
{   
    /// <summary>
    /// Values start at 1, giving NGUI_SPRITE 1, SPINE 2 and PREFEB 3, so 0 matches no member.
    /// </summary>
    NGUI_SPRITE = 1,
    SPINE,
    PREFEB
}


/// <summary>
/// The struct holds result, code and message as strings. Being a struct, it is copied on
/// assignment, and a default instance has all three fields null.
/// </summary>
public struct ServerResponse
{
    public string result;
    public string code;
    public string message;
}

public enum eACTION_STATE 
{
    IDLE = 0,
    ATTACK,
    DIE,
    HIT, 
    RUN, 
    JUMP, 
    SKILL,
    STURN
}

public enum _2048WORLD_MAP_SLIDE
{
	NONE,
	RIGHT,
	LEFT
}

public enum eMAP_OBJ_TYPE
{
	/// <summary>
	/// Every value is explicit, so reordering the members does not change them, and 0 matches no
	/// member.
	/// </summary>
	CHAR_START_POINT =  1,
	END_POINT = 2,
	DIE_BLOCK = 3,
	DIE_SPACE = 4,
	SPRING = 5,
	SPRING_SPACE = 6,
	GROUND = 7,
	BACKGROUND = 8,
    STAR = 9,
    GOLD = 10
}

public enum eCHALLENGE_MODE
{
    /// <summary>
    /// Values start at 1, so REPEAT is 2 and MAX is 3.
    /// </summary>
    ONE = 1,
    REPEAT,  
    MAX
}

public enum eCHALLENGE_TYPE
{
    NONE = 0,
    LEVEL_UP,
    PLANET_OPEN,
    BLOCK_MOVE,
    COMBO,
    AIRSHIP_TOUCH,
    SHOW_VIDEO,
    GET_COIN,
    MAX
}

public struct _2048QuestClearCondition
{
    public int _2048Num;
    public int Count;
}

public enum e2048SKILL_TYPE
{
    /// <summary>
    /// NONE is -1, so BOMB is 0, and DELETE_BLOCK is an alias of BOMB. ACTIVE_END (6) separates the
    /// six members before it from the eight after it, and MAX is 15.
    /// </summary>
    NONE = -1,
    BOMB =0,
    UNDO,
    GOLD_EXP_BUFF,
    EXP_BUFF, 
    AUTO_PLAY,
    UPGRADE_BUILGIND,
    ACTIVE_END,
    COMBINEGOLD,
    COMBINEEXP ,
    ADDBUFFGOLD,
    GOLDSPACESHIPBONUS,
    GEMSPACESHIPBONUS,
    ADDBUFFAUTO,
    AUTOMOVESPEED,
    COMBINEPOP,
    MAX,
    DELETE_BLOCK = BOMB
}

public enum eGACHA_REWARD
{
	GACHASPACESHIP = 0,
    GACHABOMB,
    GACHAAUTO,
    GACHAONEMORE,
    GACHAUPGRADE,
    GACHABUFF,
	MAX
}

public enum eGACHA_GET_TYPE
{
    GOLD = 0,
    CASH
}

/// <summary>
/// BOMB_ITEM starts at 0, so MAX is 8, the member count.
/// </summary>
public enum eSAVE_ITEM
{
    BOMB_ITEM,
    UNDO,
    UPGRADE_BUILDING_ITEM,
    GOLD_EXP_BUFF_ITEM,
    GOLD_EXP_BUFF_TURN,
    EXP_BUFF_TURN,
    AUTO_PLAY_SKILL_ITEM,
    AUTO_PLAY_SKILL_TURN,
    MAX
}

public enum eEVENT_TYPE
{
    /// <summary>
    /// The explicit starts at 0, 50, 100 and 200 leave gaps, so a group can grow without
    /// renumbering the next. MAX is therefore 203, not a member count.
    /// </summary>
    FIRST_STARTGAME = 0,
    TUTORIAL,
    PROLOGUE,   
    LEVELUP_PACKAGE = 50,
    ADS_REMOVE,
    REWARD_ADS_PASS,

    GOOGLE_BOARD_MOVE100 = 100,
    GOOGLE_BOARD_AIRPORT_CLICK,
    GOOGLE_BOARD_3COMBO,
    GOOGLE_BOARD_5COMBO,
    GOOGLE_BOARD_7COMBO,
    GOOGLE_BOARD_9COMBO,
    GOOGLE_BOARD_LEVEL10,
    GOOGLE_BOARD_300THOUSAND_POPULATION,
    GOOGLE_BOARD_300MILL_GOLD, 
    GOOGLE_BOARD_OPEN_PARTY_TIME,

    LOG_WORLDMAP = 200,
    LOG_START,
    LOG_FIRSTMISSION_CLEAR,
    MAX
}

public enum eBATTLEROOM_STATE
{
    NONE = 0,
    START,
    END
}

public enum eSKILL_ACTIVE_TYPE
{
	NONE = 0,
    ACTIVE,
    GAUGE,
    AURA,
    PASSIVE,
    PUSH,
    MAX
}

public enum OPTION_ACT_TIMMING
{
	NONE = 0,
	CAL_BASE_STAT,
	BUFF,
	ACTIVE,
	ATTACK,
	ATTACK_AFTER,
	ENDURE,
}

public enum eJOB_TYPE
{
    NONE = 0,
    WARRIOR,
    ARCHER,
    MAGICIAN
}

public enum eEVOLUTION_CHECK
{
	OK,
	ALREADY_MAX,
	NOT_ENOUGH_MATERIAL
}

public enum eBULLET_MOVE_TYPE
{
	NONE = 0,
	NORMAL,
	DROP,
	PASS,
	SLASH,
	MAX
}

public enum eWAVE_TYPE
{
    NONE = 0,
    NORMAL,
    BOSS,
    MAX
}
public enum eOPTION_TYPE_INFO
{
    NONE = 0,
    BUFF_CRITICAL_RATE,
    BUFF_CRITICAL_DAMAGE,
    BUFF_ATTACK,
    BUFF_ATTACK_P,
    BUFF_DEFENSE,
    BUFF_DEFENSE_P,
    BUFF_MAX_HP,
    BUFF_MAX_HP_P,
    BUFF_STR,
    BUFF_DEX,
    BUFF_INT,
    BUFF_VIT,
    BUFF_HP_SUCKING,
    BUFF_HP_SUCKING_P,
    BUFF_STUN_RATE,
    BUFF_KNOCK_BACK_RATE,
    HP_SUCKING, 
    HP_SUCKING_P,
    HEAL,
    HEAL_P_ATTACK,
    ENDURE_HEAL,
    ENDURE_HEAL_P,
    HP_RECOVERY,
    MP_RECOVERY,
    ATTACK_DAMAGE_P,
    ENDURE_DAMAGE_P,
    STUN_ON,
    KNOCK_BACK_ON,
    MAX
}

public enum eADS_RESULT
{
    /// <summary>
    /// SHOW_FINISHED, SUCCESS and eRESULT_FINISHED all alias FINISHED at 0, so SKIP is 1, ERROR is
    /// 2, and comparing against any of the aliases gives the same result.
    /// </summary>
    FINISHED = 0,
    SKIP,
    ERROR,
    SHOW_FINISHED = FINISHED,
    SUCCESS = FINISHED,
    eRESULT_FINISHED = FINISHED
}

public enum eALLY
{
    NONE = 0,
    PLAYER,
    ENEMY
}

public enum eTARGET_TYPE
{
    NONE = 0,
    ENEMY,
    SELF,
    MAX
}

public enum eUI_SFX_MOVE_APPEAR
{
    LEFT_TO_RIGHT = 0,
    RIGHT_TO_LEFT,
    UP_TO_BOTTOM,
    BOTTOM_TO_UP,
    MAX
}
