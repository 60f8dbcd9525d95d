using System;
using UnityEngine;


/// <summary>
/// Base for lockable items; the lock state is saved in PlayerPrefs under nameOfTheItem as 0 for
/// locked and 1 for unlocked.
/// </summary>
public class ItemManager : MonoBehaviour
{
	/// <summary>
	/// Enum used to describe wether an item is loocked or not
	/// </summary>
	public enum LOCKENUM
	{
		/// <summary>
		/// Saved ints are cast back to this enum, so LOCKED must stay 0 and UNLOCKED 1.
		/// </summary>
		LOCKED,
		UNLOCKED
	}
	
	public LOCKENUM isLocked;
	
	/// <summary>
	/// string to hold the name of the item
	/// </summary>
	public string nameOfTheItem = string.Empty;
	
	/// <summary>
	/// Function to use when instantiating class
	/// </summary>
	public void Start()
	{
		UpdateLockStatus();
	}
	
	
	void Update()
	{
		PlayerPrefs.DeleteAll();
	}
	
	
	/// <summary>
	/// For reading the unlock status of an item
	/// </summary>
	/// <returns><c>true</c>, if it is unlocked, <c>false</c> if locked</returns>
	public bool GetUnLockStatus()
	{
		if(isLocked == ItemManager.LOCKENUM.UNLOCKED)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// function for updating the lock status to playerprefs
	/// </summary>
	public void UpdateLockStatus()
	{
		// With an empty name nothing is saved and the inspector value stays.
		if(nameOfTheItem.Length > 0)
		{
			if(PlayerPrefs.HasKey(nameOfTheItem))
			{
				
				isLocked = (LOCKENUM)PlayerPrefs.GetInt(nameOfTheItem);
			}
			else  // if it's the first time for this set of prefs
			{
				// First run saves the inspector default as the starting state.
				if(!GetUnLockStatus())
				{
					PlayerPrefs.SetInt(nameOfTheItem, (int)ItemManager.LOCKENUM.LOCKED);
				}
				else
				{
					PlayerPrefs.SetInt(nameOfTheItem, (int)ItemManager.LOCKENUM.UNLOCKED);
				}
				PlayerPrefs.Save();
			}
		}
		else
		{
		}
	}
	
	/// <summary>
	/// used to unlock an chariot or a horse
	/// </summary>
	public void UnLockItem()
	{
		// Only items saved at least once can be unlocked; otherwise nothing changes.
		if(nameOfTheItem.Length > 0 && PlayerPrefs.HasKey(nameOfTheItem))
		{
			isLocked = ItemManager.LOCKENUM.UNLOCKED;
			PlayerPrefs.SetInt(nameOfTheItem, (int)ItemManager.LOCKENUM.UNLOCKED);
			PlayerPrefs.Save();
			UpdateLockStatus();
		}
		else
		{
		}
	}
}
