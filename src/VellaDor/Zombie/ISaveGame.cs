/*
 * Saves and loads generic values by identifier, or by room ID plus property name.
 */
namespace VellaDor.Zombie {
	public interface ISaveGame {

		void Save<T>(T data, string indetifier);
		
		bool Exists(string identifier);

		T Load<T>(string identifier);

		T Load<T>(int roomID, string property);

		void Save<T>(T data, int roomID, string property);

		void Settings();
	}
}
