/*
 * Re-dresses the model from one row of the multiplayer cloth table: it removes all current skinned
 * mesh parts, then adds back, in a fixed order, each of twelve parts (Helmat, Jersey, Pants,
 * Glove, Shose, SafePad, Frame, Sus, Crank, FrontW, RearW, Seat) whose mesh path and material path
 * are both set.
 */
using ConstDataEnum;
using DownHillMasters;
using UnityEngine;

public class MultySceneCharModel: BaseCharModel
{
    /// <summary>
    /// iMultyModeCloth is passed unchanged to GetMultyRacingClothData as the row key.
    /// </summary>
    public void ChangeCloth(int iMultyModeCloth)
    {
        // 리스트 데이터 가져오기
        MultyRacingClothData data = TableManager.GetInstance().GetMultyRacingClothData(iMultyModeCloth);

        // A missing row returns before anything is cleared, so the model keeps its current outfit.
        if (data == null)
            return;

        // Default로 되어 있는 각 파츠들 모두 지우기
        AssemblyCharacter.Progress_ClearSkinnedMeshData(gameObject);

        // 전달 받은 데이터로 Default 정보 변경
        if (data.strHelmatPath != null && data.strHelmatMatPath != null)
        {
            // A part with a null mesh or material path is skipped and stays empty, since every
            // part was cleared above; for example a row with only Helmat and Jersey paths leaves a
            // model with just those two parts.
            Progress_AddEquipmentPartsByItemData(data.strHelmatPath, data.strHelmatMatPath);
        }

        if (data.strJerseyPath != null && data.strJerseyMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strJerseyPath, data.strJerseyMatPath);
        }

        if (data.strPantsPath != null && data.strPantsMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strPantsPath, data.strPantsMatPath);
        }

        if (data.strGlovePath != null && data.strGloveMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strGlovePath, data.strGloveMatPath);
        }

        if (data.strShosePath != null && data.strShoseMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strShosePath, data.strShoseMatPath);
        }

        if (data.strSafePadPath != null && data.strSafePadMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strSafePadPath, data.strSafePadMatPath);
        }

        if (data.strFramePath != null && data.strFrameMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strFramePath, data.strFrameMatPath);
        }

        if (data.strSusPath != null && data.strSusMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strSusPath, data.strSusMatPath);
        }

        if (data.strCrankPath != null && data.strCrankMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strCrankPath, data.strCrankMatPath);
        }

        if (data.strFrontWPath != null && data.strFrontWMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strFrontWPath, data.strFrontWMatPath);
        }

        if (data.strRearWPath != null && data.strRearWMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strRearWPath, data.strRearWMatPath);
        }

        if (data.strSeatPath != null && data.strSeatMatPath != null)
        {
            Progress_AddEquipmentPartsByItemData(data.strSeatPath, data.strSeatMatPath);
        }

    }
}
