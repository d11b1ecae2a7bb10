/*
 * Tracks which UI buttons the player has unlocked and persists the flags through SaveGame under
 * one key. A new instance starts with every button locked, and UnlockAllButton opens them. Load
 * restores the saved flags, and Save writes the current ones back.
 */
using UnityEngine;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.Model
{
    [System.Serializable]
    public class ButtonEnableData  {
    public bool coffeeTimeButton;
    public bool levelUpButton;
    public bool addFriendsButton;
    public bool luckyWheelButton;
    public bool upgradeButton;
    public bool goButton;
    public bool fogAwayButton;
    public bool movingOnButton;
    public bool saleOffButton;
    public bool battleButton;
  public ButtonEnableData()
    {
        //Everything is disabled by default
      coffeeTimeButton=false;
      levelUpButton=false;
      addFriendsButton = false;
      luckyWheelButton = false;
      upgradeButton = false;
      goButton=false;
      fogAwayButton=false;
      movingOnButton=false;
      battleButton = false;
    }

  public void UnlockAllButton()
  {
    // saleOffButton is not set here, so it keeps its current value.
    coffeeTimeButton=true;
    levelUpButton=true;
    addFriendsButton=true;
    luckyWheelButton=true;
    upgradeButton=true;
    goButton=true;
    fogAwayButton=true;
    movingOnButton=true;
    battleButton = true;
  }

  /// <summary>
  /// Returns the saved flags when the key exists, otherwise a fresh instance with every button
  /// locked.
  /// </summary>
  public static ButtonEnableData Load()
   {
      if (SaveGame.Instance.Exists(SaveGameKeyManager.BUTTON_ENABLE))
      {
        return SaveGame.Instance.Load<ButtonEnableData> (SaveGameKeyManager.BUTTON_ENABLE);
      }
      else
      {
        return new ButtonEnableData();
      }
     
  }
  public void Save()
  {
      // This overwrites whatever is stored under BUTTON_ENABLE. Flag changes made in memory are
      // lost unless this is called.
      SaveGame.Instance.Save<ButtonEnableData> (this, SaveGameKeyManager.BUTTON_ENABLE);
  }
}
}
