using System.Collections.Generic;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI {
    /// <summary>
    /// The "RoomPool" object: makes one room view per room id from the room prefab, under
    /// itself, and keeps them for reuse.
    /// </summary>
    public class RoomPoolManager : MonoBehaviour {
        /// <summary>
        /// The room views made so far, by room id (the RoomViewModelCollection index).
        /// </summary>
        public Dictionary<int, RoomView> roomPools = new Dictionary<int, RoomView>();

        private GameObject roomTemplate;

        void Awake() {
            roomTemplate = Resources.Load<GameObject>(ResourceConfig.RoomTemplate);
            ServiceLocator.Set(this);
        }

        /// <summary>
        /// The room's view, made from the room prefab the first time it is asked for.
        /// </summary>
        public RoomView GetRoomByID(int id) {
            RoomView room;
            if (!roomPools.TryGetValue(id, out room)) {
                room = Instantiate(roomTemplate, transform).GetComponent<RoomView>();
                roomPools.Add(id, room);
            }
            return room;
        }

        /// <summary>
        /// Takes a room view back: hidden under the pool until GetRoomByID hands it out again.
        /// </summary>
        public void SpawnRoom(RoomView room) {
            room.gameObject.SetActive(false);
            room.transform.SetParent(transform);
        }
    }
}
