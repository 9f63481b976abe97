/*
 * Clears every block numbered 8 or less, plays an effect on each one and pays gold for them,
 * scaled by the level's skill value. IsCanUse requires at least one such block and at least one
 * larger block. Use pays with a bomb item first and then with gems. If the grid is mid-move,
 * SetExcuteUse only marks the skill reserved, and SkillBase.SetMoveEnd calls Use again later. If
 * gems are short, Use opens a message box that leads to the shop, and the ad callbacks run the
 * clear without any charge after an ad has finished.
 */
using UnityEngine;

public class BombSkill : SkillBase
{
	/// <summary>
	/// Blocks whose m_2048Num is at or below this value are destroyed; for example 2, 4 and 8 are
	/// cleared and 16 stays.
	/// </summary>
	private int DESTROY_BLOCK_NUM = 8;

	public override bool IsCanUse()
	{
		if( CSingleton<_2048GridManager>.Instance.m_mapInfo == null )
			return false;

		bool existOther = false;
		bool existDemolishBlock = false;
		for (int i = 0; i < CSingleton<_2048GridManager>.Instance.m_gridCount; ++i) 
		{
			for (int j = 0; j < CSingleton<_2048GridManager>.Instance.m_gridCount; ++j) 
			{
				if (CSingleton<_2048GridManager>.Instance.m_dicGrid [i] [j] == null)
					continue;
				
				if( CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j].m_2048Num <= DESTROY_BLOCK_NUM )
					existDemolishBlock = true;
				else
					existOther = true;
			}
		}	
		
		if( existDemolishBlock == false )
			return false;

		if( existOther == false )
			return false;

		return true;
	}
	public override bool Use( int param = 0 )
	{
		if( IsCanUse() == false )
			return false;

		// The item is consumed only when the clear actually ran, not when it was only reserved.
		if( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.BOMB_ITEM ) > 0 )
		{
			if( SetExcuteUse() )
			{
				CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.BOMB_ITEM, CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.BOMB_ITEM ) - 1 );
				return true;
			}
		}
		if( CSingleton<_2048User>.Instance.m_gem.Get() >= CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_Demolish )
		{
			if( SetExcuteUse() )
			{
				CSingleton<_2048User>.Instance.m_gem.SetMinus( CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_Demolish );
				return true;
			}
		}

		// Reached after a reservation or when gems are short; only the shortage shows the dialog,
		// and Use returns true either way.
		if( CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_Demolish )
		{
			var msgDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
			if( msgDlg != null )
			{
				msgDlg.SetNotify( CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 400 ));
				msgDlg.SetYesNoButtonText( CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 401 ), CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 55 ) );
				msgDlg.SetMode( eMESSAGE_BOX_TYPE.YES_NO, OnClickMsgBox_Cash, null, null,null, null, null );
			}
		}
		return true;
	}
	private bool SetExcuteUse()
	{
		if( CSingleton<_2048GridManager>.Instance.m_IsMoving )
		{
			m_isReserved = true;
			return false;
		}

		int getMoney = 0;

		for (int i = 0; i < CSingleton<_2048GridManager>.Instance.m_gridCount; ++i) 
		{
			for (int j = 0; j < CSingleton<_2048GridManager>.Instance.m_gridCount; ++j) 
			{
				if (CSingleton<_2048GridManager>.Instance.m_dicGrid [i] [j] == null)
					continue;

				if( CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j].m_2048Num > DESTROY_BLOCK_NUM )
					continue;

				Vector3 pos = CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j].transform.localPosition;
				pos.y += 50.0f;
				GameObject go = ObjectManager.CreateGameObject( "particle/BombSkillfx",ePARENT_OBJ_TYPE.GROUND );
				go.transform.localPosition = pos;
				var particleControl = go.GetComponent<ParticleControler>();
				// Sets the render queue two above the ground panel's start so the effect draws
				// over the ground.
				particleControl.SetRenderQue( ObjectManager.m_groundManagerPanel.startingRenderQueue + 2 );

				// Gold is looked up by the block's number, and a block with no building data adds
				// nothing.
				var cityBuildingData = CSingleton<_2048MapManager>.Instance.GetBuildingData_ByNum( CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j].m_2048Num );
				if( cityBuildingData != null )
					getMoney += cityBuildingData.Get_Gold;

				CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j].SetDestroy();
				CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j].transform.parent = null;
				// Nulling the cell after destroying and detaching the block leaves it empty for
				// later grid scans.
				CSingleton<_2048GridManager>.Instance.m_dicGrid[i][j] = null;
			}
		}		

		// The payout is an integer percentage: 30 gold with SkillValue[0] at 150 gives 30*150/100
		// = 45.
		getMoney = getMoney * CSingleton<_2048User>.Instance.GetCurLevelExpData().SkillValue[0] / 100;
		CSingleton<_2048User>.Instance.m_money.Add( getMoney );
		CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX,"BOMB");
		CSingleton<_2048GridManager>.Instance.SaveHistory();

		return true;
	}

	public void OnClickMsgBox_Cash( System.Object obj )
	{
		CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048SHOP_DLG );
	}
	public void OnClickMsgBox_Ads( System.Object obj )
	{
		if( CSingleton<AdsManager>.Instance.IsReady() == false )
			return;

		// The callback is assigned before Show so that the ad result reaches OnEndCommercial.
		CSingleton<AdsManager>.Instance.m_onEvent_EndShow = OnEndCommercial;
		CSingleton<AdsManager>.Instance.Show();
	}
	public void OnEndCommercial( eADS_RESULT result )
	{
		// Only a finished ad runs the clear, and no item or gems are charged on this path.
		if( result != eADS_RESULT.SHOW_FINISHED )
			return;

		SetExcuteUse();
	}
}
