/*
 * Fills every room's blueprint data with part numbers 1 to count and sets its build-with-blueprint
 * flag from the room ID.
 */
using VellaDor.Utils;
using VellaDor.Zombie;
using System.Collections.Generic;
using UnityEngine;

public class EditorCheat : MonoBehaviour
{
    public EditorCheat()
    {
    }

    private void Start()
    {

    }

    public void OpenAllBluePrintBox()
    {
        var roomViewModels = ServiceLocator.Get<RoomViewModelCollection>();
        for (int i = 0; i < roomViewModels.Count; i++)
        {
            // Rooms with ID 9 or lower get 3 parts and the flag false; a room with ID 12 and
            // BlueprintNumber 5 gets [1,2,3,4,5] and the flag true.
            int count = roomViewModels[i].model.Info.ID <= 9 ? 3 : roomViewModels[i].model.UnlockCondition.BlueprintNumber;
            roomViewModels[i].model.BluePrint.Data = new List<int>();

            for (int j = 1; j <= count; j++) 
            {
                roomViewModels[i].model.BluePrint.Data.Add(j);
            }
            if (roomViewModels[i].model.Info.ID > 9)
            {
                roomViewModels[i].model.IsAbleToBuildWithBluePrint = true;
            }
            else
            {
                roomViewModels[i].model.IsAbleToBuildWithBluePrint = false;
            }
        }
    }
}
