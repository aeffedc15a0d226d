/*
 * Recomputes achievement levels, 0 to 4, in systemData.achievements. Check refreshes slots 5 to 8
 * from collection ratios and Flags[29]. CheckClear refreshes slots 0 to 4 and 9 to 28 from the
 * clear flags. Slots 5 to 7 are overwritten each time and can drop. Slots 0 and 1 first reset a
 * stored value of 2 or more to 0. The other slots can only go up.
 */
using CoreSystem;
using DataSet;
using UnityEngine;

public class TrophyCheck {
	public static void Check(){
		Achievements_005();
		Achievements_006();
		Achievements_007();
		Achievements_008();
	}
	public static void CheckClear(){
		Achievements_000();
		Achievements_001();
		Achievements_002();
		Achievements_003();
		Achievements_004();
		Achievements_type();
		Debug.Log("CheckClear");
	}
	public static void Achievements_Init(){
	}
	public static void Achievements_000(){
		var old = GameDatas.Instance.systemData.achievements[0];
		// Because a stored 2 resets to 0, the slot is rebuilt from flags each call. For example,
		// stored 2, Flags[9] = 1 and Flags[10] = 0 ends as 1.
		if(old >= 2) old = 0;
		if(old < 1 && GameDatas.Instance.systemData.Flags[9] >= 1 )
			old = 1;
		if(old < 2 && GameDatas.Instance.systemData.Flags[10] >= 1 )
			old = 2;
		GameDatas.Instance.systemData.achievements[0] = old;
	}
	public static void Achievements_001(){
		var old = GameDatas.Instance.systemData.achievements[1];
		if(old >= 2) old = 0;
		if(old < 1 && GameDatas.Instance.systemData.Flags[19] >= 1 )
			old = 1;
		if(old < 2 && GameDatas.Instance.systemData.Flags[20] >= 1 )
			old = 2;
		GameDatas.Instance.systemData.achievements[1] = old;
	}
	public static void Achievements_002(){
		var old = GameDatas.Instance.systemData.achievements[2];
		var val0 = GameDatas.Instance.systemData.Flags[9];
		var val1 = GameDatas.Instance.systemData.Flags[10];
		var val2 = GameDatas.Instance.systemData.Flags[19];
		var val3 = GameDatas.Instance.systemData.Flags[20];
		// Uses the highest of the four flags: 1 or more gives 1, 3 or more gives 2, 4 or more
		// gives 3, and 5 or more gives 4. For example, a highest flag of 4 yields 3, and a highest
		// flag of 2 yields only 1.
		if(old < 1){
			if(val0>=1 || val1>=1 || val2>=1 || val3>=1)
			old = 1;
		}
		if(old < 2){
			if(val0>=3 || val1>=3 || val2>=3 || val3>=3)
			old = 2;
		}
		if(old < 3){
			if(val0>=4 || val1>=4 || val2>=4 || val3>=4)
			old = 3;
		}
		if(old < 4){
			if(val0>=5 || val1>=5 || val2>=5 || val3>=5)
			old = 4;
		}
		GameDatas.Instance.systemData.achievements[2] = old;
	}
	public static void Achievements_003(){
		var old = GameDatas.Instance.systemData.achievements[3];
		var val5 = GameDatas.Instance.systemData.Flags[28];
		// Flags[28] is matched exactly. 1 or 2 gives 1, then 3, 4 and 5 give 2, 3 and 4. Values
		// above 5 give nothing, and a stored level is never lowered.
		if(old < 1){
			if(val5==1 || val5==2)
			old = 1;
		}
		if(old < 2){
			if(val5==3)
			old = 2;
		}
		if(old < 3){
			if(val5==4)
			old = 3;
		}
		if(old < 4){
			if(val5==5)
			old = 4;
		}
		GameDatas.Instance.systemData.achievements[3] = old;
	}

	public static void Achievements_004(){
		var old = GameDatas.Instance.systemData.achievements[4];
		var val5 = GameDatas.Instance.systemData.Flags[25];
		// Level 1 does not exist here, so Flags[25] values of 1 or 2 leave the slot unchanged.
		if(old < 2){
			if(val5==3)
			old = 2;
		}
		if(old < 3){
			if(val5==4)
			old = 3;
		}
		if(old < 4){
			if(val5==5)
			old = 4;
		}
		GameDatas.Instance.systemData.achievements[4] = old;
	}
	
	public static void Achievements_005(){
		ExtraSceneDataHandler scripta = new ExtraSceneDataHandler();
		var nowCount = 0.0;
		var maxCount = 0.0;
		scripta.DataLoad("ExtraSceneData");
		nowCount += scripta.nowCount;
		maxCount += scripta.maxCount;
		scripta.DataLoad("ExtraHSceneData");
		nowCount += scripta.nowCount;
		maxCount += scripta.maxCount;
		// The ratio covers both data sets together; for example, 30 of 40 gives 0.75 and level 3.
		// If both maxCounts are 0, d is NaN, every comparison fails, and the level is 0.
		var d = nowCount/maxCount;
		Debug.Log("nowCount/maxCount= "+nowCount+"/"+maxCount);
		byte temp = 0;
		// Only an exact 1 reaches level 4. The result overwrites the slot, so a lower ratio lowers
		// it.
		if(d==1){
			temp = 4;
		}else if(d>=0.75){
			temp = 3;
		}else if(d>=0.5){
			temp = 2;
		}else if(d>=0.25){
			temp = 1;
		}
		GameDatas.Instance.systemData.achievements[5] = temp;
	}
	public static void Achievements_006(){
		ExtraCgDataHandler scripta = new ExtraCgDataHandler();
		scripta.DataLoad();
		scripta.GetCount();
		var d = (double)scripta.nowCount / (double)scripta.maxCount;
		byte temp = 0;
		if(d==1){
			temp = 4;
		}else if(d>=0.75){
			temp = 3;
		}else if(d>=0.5){
			temp = 2;
		}else if(d>=0.25){
			temp = 1;
		}
		GameDatas.Instance.systemData.achievements[6] = temp;
	}
	public static void Achievements_007(){
		ExtraBgmDataHandler scripta = new ExtraBgmDataHandler();
		scripta.DataLoad();
		for(int i=0;i<scripta.maxCount;i++){
			// maxCount is used as the length of trakData. nowCount counts the tracks found in the
			// BGM log, added to whatever DataLoad left in it.
			if(GameDatas.Instance.systemData.avgDataControl.CheckBgmLog(scripta.trakData[i].track)){
				scripta.nowCount ++;
			}
		}
		var d = (double)scripta.nowCount / (double)scripta.maxCount;
		byte temp = 0;
		if(d==1){
			temp = 4;
		}else if(d>=0.75){
			temp = 3;
		}else if(d>=0.5){
			temp = 2;
		}else if(d>=0.25){
			temp = 1;
		}
		GameDatas.Instance.systemData.achievements[7] = temp;
	}
	public static void Achievements_008(){
		byte temp = 0;
		var d = GameDatas.Instance.systemData.Flags[29];
		// The stored level is only raised. Values above 100 fall through to 0, which never lowers
		// it.
		if(d==100){
			temp = 4;
		}else if(d<100 && d>=75){
			temp = 3;
		}else if(d<75 && d>=50){
			temp = 2;
		}else if(d<50 && d>=25){
			temp = 1;
		}
		if(GameDatas.Instance.systemData.achievements[8]<temp)
			GameDatas.Instance.systemData.achievements[8] = temp;
	}
	public static void Achievements_type(){
		for(int i=0;i<20;i++){
			// Units whose mask is false are skipped, and their slot keeps its stored value. Unit i
			// maps to achievements[9+i] and Flags[30+i].
			if(GameDatas.Instance.userData.gameData.unitmasks[i]==false) continue;
			var old = GameDatas.Instance.systemData.achievements[9+i];
			if(old < 1){
				if(GameDatas.Instance.systemData.Flags[30+i]>=1)
				old = 1;
			}
			if(old < 2){
				if(GameDatas.Instance.systemData.Flags[30+i]==3)
				old = 2;
			}
			if(old < 3){
				if(GameDatas.Instance.systemData.Flags[30+i]==4)
				old = 3;
			}
			if(old < 4){
				if(GameDatas.Instance.systemData.Flags[30+i]==5)
				old = 4;
			}
			GameDatas.Instance.systemData.achievements[9+i] = old;
		}
	}
}
