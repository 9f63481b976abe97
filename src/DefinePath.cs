/// <summary>
/// Resource path and name constants, kept in one static class so each asset is referred to by a
/// single name. Most are folder-relative paths with no file extension, and entries that end in '/'
/// are folder prefixes rather than full asset paths. Because they are const, each value is copied
/// into every use site at compile time.
/// </summary>
public static class DefinePath
{
	/// <summary>
	/// FontPath ends in '/', so it is a folder prefix, unlike AudioObjPath, which names a single
	/// object.
	/// </summary>
	public const string FontPath = "Font/";
	public const string AudioObjPath = "Object/SoundObj";	

	public const string SpineEffectObjPath = "Object/SpineEffectObj";

	/// <summary>
	/// These are folder prefixes for map imagery and tiles, and each one ends in '/'.
	/// </summary>
	public const string MapBackgroundPath = "Images/BackGround/";
	public const string MapFolderPath = "Images/Map/";
	public const string TileFolderPath = "Tile/";
	public const string MapObjectImgFolderPath = "Images/MapObject/";

	public const string DataTablePath = "GameData/DataTable/";
	/// <summary>
	/// Unlike the folder entries around it, this is a single asset path under Map/.
	/// </summary>
	public const string MapObjDataPath = "Map/StageMapObject" ;
	/// <summary>
	/// Each atlas entry names one asset under Atlas/, not a folder.
	/// </summary>
	public const string PlayAtlasPath = "Atlas/PlayAtlas";
	public const string DreamAtlasPath = "Atlas/DreamAtlas";
	public const string CharAtlasPath = "Atlas/CharAtlas";
	public const string ItemAtlasPath = "Atlas/ItemAtlas";
	public const string TileAtlasPath = "Atlas/TileAtlas";

	public const string CharImgBasePath = "Images/Char/";
	public const string ImgIconPath = "Images/UI/icon/";
	public const string SpaceShipPath = "Images/Char/SpaceShips/";

	public const string SpaceShipObj = "Object/Dlg/2048/SpaceshipFrame";

	public const string MessagePrefabPath = "Object/Dlg/Message";
	public const string SpriteObjPath = "Object/SpriteObj";

	/// <summary>
	/// An identifier cannot start with a digit, so names that begin with 2048 need a leading
	/// underscore.
	/// </summary>
	public const string _2048BlockObjPath = "Object/BlockObj";
	public const string _2048TapGoldLabel = "Object/Dlg/2048/fx/TapNumRising";
	public const string _2048AirPortPerfect = "Object/Dlg/2048/fx/TapPerfectRising";

	public const string ProductDlg_SubList = "Object/Dlg/ProductionSubList";

	public const string ItemSlotPrefabPath = "Object/Dlg/Item/ItemSlot";
	/// <summary>
	/// This is a bare name with no folder, unlike the path constants around it.
	/// </summary>
	public const string ItemEmptyBG = "frame_empty";
	public const string InnDlg_SubList = "Object/Dlg/InnSubList";
	public const string BarrackDlg_SubList = "Object/Dlg/BarrackSubList";
	public const string DungeonDlg_SubList = "Object/Dlg/DungeonSubList";
    public const string SoldierListDlg_SubList = "Object/Dlg/Soldier/SoldierSubList";
	public const string LegendProductSubList = "Object/Dlg/Item/LegendProductSubList";
    public const string ShopDlg_SubList = "Object/Dlg/ShopSubList";
    public const string DungeonDetailSubList = "Object/Dlg/DungeonDetailSubList";
    public const string QuestDlg_SubList = "Object/Dlg/Quest/QuestSubList";

    /// <summary>
    /// Despite the _2038 prefix, every path in this group lies under Object/Dlg/2048/, the same
    /// folder as Dir2048Dlg.
    /// </summary>
    public const string _2038ShopDlg_SubList = "Object/Dlg/2048/_2048ShopSubList";
    public const string _2038ShopDlg_SubPromotionList = "Object/Dlg/2048/_2048ShopSubPromotionList";
    public const string _2038ShopPackageDlg_SubList = "Object/Dlg/2048/ShopPackageSubList";
    public const string _2038ChallengeDlg_SubList = "Object/Dlg/2048/ChallengeSubList";
    public const string _2038PlayerTitleDlg_SubList = "Object/Dlg/2048/PlayTitleSubList";
    public const string _2038WorldSubListDlg_SubList = "Object/Dlg/2048/WorldSubListDlg";
    public const string _2038WorldSubListSubDlg = "Object/Dlg/2048/WorldMapSubDlg";

    public const string _2038GetGoldLabel = "Object/Dlg/2048/GetGoldLabel";
    public const string _2038LevelPackDlg_SubList = "Object/Dlg/2048/LevelPackSubList";
    public const string _2038MailBxDlg_SubList = "Object/Dlg/2048/MailSubList";
    public const string _2038BlockListDlg_SubList = "Object/Dlg/2048/BlockDicSubList";
    public const string _2038SpaceShipSubList = "Object/Dlg/2048/SpaceShipSubList";

	/// <summary>
	/// These scene paths point under Scenes/, not at prefabs under Object/.
	/// </summary>
	public const string LobbyScenePath = "Scenes/LobbyScene";
	public const string WorldScenePath = "Scenes/WorldScene";
	public const string PlayScenePath = "Scenes/PlayScene";

	public const string SpriteMapObjectPath = "Object/MapObject/SpriteMaObject";
	public const string SpineMapObjectPath = "Object/MapObject/SpineMapObject";
	
	public const string JumpRunPlayerObjectPath = "Object/JumpRunPlayer"; 
	public const string MoveCoinObjectPath = "Object/MoveCoinAni";

	/// <summary>
	/// There are seven text tables, one for each eTEXT category other than MAX, but they are listed
	/// in a different order: Notify comes before OptionTypeInfo here, while the enum puts
	/// OPTION_TYPE_INFO before NOTIFY.
	/// </summary>
	public const string CharInfoTextPath = "Textmanager/CharInfo";
	public const string InterfaceTextPath = "Textmanager/Interface";
	public const string ItemInfoTextPath = "Textmanager/ItemInfo";
	public const string NotifyTextPath = "Textmanager/Notify";
		public const string OptionTypeInfoTextPath = "Textmanager/OptionTypeInfo";
	public const string BattleTextPath = "Textmanager/BattleInfo";
	public const string QuestTextPath = "Textmanager/QuestInfo";

	/// <summary>
	/// The BGM and SFX info tables are separate from the sound prefab at AudioObjPath.
	/// </summary>
	public const string SoundBGMPath = "Sound/sound_bgm_info";
	public const string SoundSFXPath = "Sound/sound_sfx_info";

	public const string DirTexture = "Images/Texture/";
	public const string DirParticle = "particle/";

	/// <summary>
	/// Dir2048Dlg is the common folder of the 2048 dialog paths above, and DirDlgFx is the folder
	/// of the _2048TapGoldLabel and _2048AirPortPerfect effect paths.
	/// </summary>
	public const string Dir2048Dlg = "Object/Dlg/2048/";
	public const string DirDlgFx = "Object/Dlg/2048/fx/";
}
