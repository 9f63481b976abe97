/*
 * Loads global tuning constants from the "common_constant" table. Each row holds a key and a
 * float, and SetData writes the value into a field on the singleton manager that matches the key.
 * Table_2048COMMON_DATA walks every row and keeps no row objects, so the managers' fields are the
 * only lasting result of parsing.
 */
using UnityEngine;

public class _2048COMMON_DATA
{
	public	string		Key; 
	public	float		value;
	
	public	void		SetData(CDataReader.Row row )
	{
		// Column order is fixed: the key first, then the value.
		int refSeq = 0;
		
		row.GetColumn( refSeq++, out Key );
		row.GetColumn( refSeq++, out value);
		
		switch( Key )
		{
		case "AIRSHIP_MOVE_COUNT":
			// Most values are cast to int, which truncates: 2.9 becomes 2.
			CSingleton< _2048GridManager >.Instance.AIRSHIP_MOVE_COUNT = (int)value;
			break;
		case "SPACESHIP_MOVE_COUNT":
			// The SPACESHIP keys fill the grid manager's AIRSHIP_GEM fields.
			CSingleton< _2048GridManager >.Instance.AIRSHIP_GEM_MOVE_COUNT = (int)value;
			break;
		case "AIRSHIP_GOLD_BUFF_MOVE_COUNT":
			CSingleton< SkillManager2 >.Instance.AIRSHIP_GOLD_BUFF_MOVE_COUNT = (int)value;
			break;
		case "AIRSHIP_EXP_BUFF_MOVE_COUNT":
			CSingleton< SkillManager2 >.Instance.AIRSHIP_EXP_BUFF_MOVE_COUNT = (int)value;
			break;
		case "ITEM_EXP_BUFF_RATE":
			// Rates are kept as floats; SetApplyUpgrade multiplies gold and exp by them.
			CSingleton< SkillManager2 >.Instance.ITEM_EXP_BUFF_RATE = value;
			break;
		case "ITEM_GOLD_BUFF_RATE":
			CSingleton< SkillManager2 >.Instance.ITEM_GOLD_BUFF_RATE = value;
			break;
		case "NUM_START_EXP_BUFF":
			CSingleton< _2048EventManager >.Instance.NUM_START_EXP_BUFF = (int)value;
			break;
		case "NUM_START_GOLD_BUFF":
			CSingleton< _2048EventManager >.Instance.NUM_START_GOLD_BUFF = (int)value;
			break;
		// Recognised keys that set nothing still end here, so they log no error.
		case "AIRSHIP_BUFF_BLINK_COUNT":
			break;
		case "VIDEO_APPEARANCE_INTERVAL":
			CSingleton< _2048ShopManager >.Instance.VIDEO_APPEARANCE_INTERVAL = (int)value;
			break;
		case "VIDEO_REWARD":
			CSingleton< _2048ShopManager >.Instance.VIDEO_REWARD = (int)value;
			break;
		case "HELPTEXT_INTERVAL":
			break;
		case "EXP_BUFF_COST":
			CSingleton< SkillManager2 >.Instance.EXP_BUFF_COST = (int)value;
			break;
		case "UPGRADE_BUILDGIND_SKILL_COST":
			CSingleton< SkillManager2 >.Instance.UPGRADE_BUILGIND_COST = (int)value;
			break;
		case "GOLD_BUFF_COST":
			CSingleton< SkillManager2 >.Instance.GOLD_BUFF_COST = (int)value;
			break;
		case "AIRSHIP_BONUS_GOLD":
			CSingleton< _2048GridManager >.Instance.AIRSHIP_BONUS_GOLD = (int)value;
			break;
		case "SPACESHIP_BONUS_GEM":
			CSingleton< _2048GridManager >.Instance.AIRSHIP_BONUS_GEM = (int)value;
			break;
		case "HELP_TEXT_CYCLE_TIME":
			CSingleton< HelpTextManager >.Instance.Set_HELP_TEXT_CYCLE_TIME( (int)value );
			break;
		case "SHOP_POPUP_LEVEL":
			CSingleton< _2048ShopManager >.Instance.SHOP_POPUP_LEVEL = (int)value;
			break;
		case "REVIEW_STAGE":
			CSingleton< _2048EventManager >.Instance.REVIEW_STAGE_BIT_INDEX = (int)value;
			break;
		case "ADMOB_CLEAR_INTERVAL":
			CSingleton< _2048EventManager >.Instance.ADS_INTERVAL_TIMER = (int)value;
			break;
		case "ADMOB_CLEAR_FIRST_APPEARANCE":
			CSingleton< _2048EventManager >.Instance.ADS_FIRST_APPEARANCE_INDEX = (int)value;
			break;
		case "AUTOMOVE_SPEED":
			CSingleton< SkillManager2 >.Instance.AUTOMOVE_SPEED = value;
			break;
		case "AUTOMOVE_DELAY":
			CSingleton< SkillManager2 >.Instance.AUTOMOVE_DELAY = value;
			break;
		case "GOLD_GACHA_COST":
			CSingleton< _2048GachaManager >.Instance.GOLD_GACHA_COST = (int)value;
			break;
		case "GEM_GACHA_COST":
			CSingleton< _2048GachaManager >.Instance.GEM_GACHA_COST = (int)value;
			break;
		case "FREE_GACHA_DELAYTIME":
			// Minutes are converted to seconds after truncation: 5 gives 300 and 1.5 gives 60.
			CSingleton< _2048GachaManager >.Instance.FREE_GACHA_DELAYTIME_PER_SEC = (int)value * 60;
			break;
		case "GET_HEART_TIME":
			CSingleton< _2048HeartManager >.Instance.GET_HEART_TIME_PER_SEC = (int)value * 60;
			break;
		case "VIDEO_REWARD_HEART":
			CSingleton< _2048HeartManager >.Instance.VIDEO_REWARD_HEART = (int)value;
			break;
		case "SPACESHIP_MAXRANK":
			break;
		default:
			// Unknown keys are logged and skipped; parsing goes on with the next row.
			MessageManager.LogError( "_2048COMMON_DATA Key {0}", Key );
			break;
		}
	}
}

public class Table_2048COMMON_DATA : CTableBase
{
	public Table_2048COMMON_DATA()
		: base("common_constant", true)
	{
	}
	
	public override bool ParseDataFromNDT(CDataReader dr)
	{
		// Rows apply in table order, so a repeated key leaves the last row's value.
		foreach ( CDataReader.Row row in dr )
		{
			_2048COMMON_DATA tempData = new _2048COMMON_DATA();
			tempData.SetData( row );
			
		}
		
		// Reports success whatever the rows contained.
		return true;
	}
}
