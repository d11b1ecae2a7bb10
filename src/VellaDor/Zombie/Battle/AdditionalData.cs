namespace VellaDor.Zombie.Battle {
	/// <summary>
	/// What raises every weapon of the battle alike: DamageBonus multiplies their damage.
	/// </summary>
	public class AdditionalData {
		public float DamageBonus = 1f;
	}
}
