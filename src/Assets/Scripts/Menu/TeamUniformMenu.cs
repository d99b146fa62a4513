/*
 * Lets the player browse, buy and wear uniforms and bats, one category at a time, chosen by
 * headNum (0 uniforms, 1 bats). At normal quality the items are built into a table, and its
 * selection events drive OnSelectionChanged. At low quality no items are built; one texture is
 * stepped through by id with the arrow buttons. Each change of selection, ownership or category
 * ends in OnSelectionChanged, which sets the arrows, the price icon and the buy, wear, current and
 * lock buttons.
 */
using System;
using eDmitriyAssets;
using UnityEngine;

public class TeamUniformMenu : ShellMenu
{
	public GameObject uniformPrefab;

	public GameObject batPrefab;

	public UIXTable table;

	/// <summary>
	/// 0 shows uniforms and 1 shows bats; BatClick, UniformClick or OnEnter change it and then call
	/// Refresh.
	/// </summary>
	private int headNum;

	/// <summary>
	/// Indexed 0 to 3 together with UnActive: the uniform tab shows active and hides UnActive, the
	/// bat tab does the reverse.
	/// </summary>
	public GameObject[] active;

	public GameObject[] UnActive;

	public GameObject leftButton;

	public GameObject rightButton;

	public GameObject BuyButton;

	public GameObject WearButton;

	public GameObject CurrentButton;

	public GameObject LockButton;

	public UILabel labelLock;

	public GameObject spriteMoney;

	public GameObject spriteGem;

	public UILabel price;

	public GameObject batArm;

	public GameObject batHit;

	public UILabel labelArm;

	public UILabel labelHit;

	public UISprite spriteArm;

	public UISprite spriteHit;

	/// <summary>
	/// One-based id of the selected item (array index + 1); the low-quality arrows move it
	/// directly, otherwise OnSelectionChanged copies it from the table.
	/// </summary>
	private int id;

	public UITexture textureUniform;

	public UITexture textureBat;

	private UniformData[] uniformArry;

	private BatData[] batArry;

	public override void Init()
	{
		base.Init();
		// Setting both counts to 5 makes OnSelectionChanged hide the right arrow at id 5.
		if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
		{
			GlobeData.ClothNum = 5;
			GlobeData.BatNum = 5;
		}
		Refresh();
	}

	/// <summary>
	/// id is the one-based position and num the art id. At low quality nothing enters the table:
	/// only id 1 loads its art and resets this.id to 1, so each Refresh starts at the first item.
	/// </summary>
	private void AddUniformItem(int id, int num)
	{
		if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
		{
			if (id == 1)
			{
				this.id = 1;
				textureUniform.mainTexture = (Texture)Resources.Load("Clothes/" + num);
			}
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(uniformPrefab);
		if (!(gameObject == null))
		{
			int column = table.AddColumn();
			table.AddItem(gameObject, column, id);
			UniformItem component = gameObject.GetComponent<UniformItem>();
			component.SetUp(num);
		}
	}

	/// <summary>
	/// Same as AddUniformItem but for bat art, e.g. num 3 loads Bat/bat3.
	/// </summary>
	private void AddBatItem(int id, int num)
	{
		if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
		{
			if (id == 1)
			{
				this.id = 1;
				textureBat.mainTexture = (Texture)Resources.Load("Bat/bat" + num);
			}
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(batPrefab);
		if (!(gameObject == null))
		{
			int column = table.AddColumn();
			table.AddItem(gameObject, column, id);
			BatItem component = gameObject.GetComponent<BatItem>();
			component.SetUp(num);
		}
	}

	/// <summary>
	/// At low quality this lowers id by one and loads art from the cached array, e.g. id 3 becomes
	/// 2 and reads element 1. Otherwise it selects the previous column, staying at column 0.
	/// </summary>
	public void OnLeftClick()
	{
		if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
		{
			if (ShellManager.instance.ProposeClick(null))
			{
				id--;
				if (headNum == 1)
				{
					textureBat.mainTexture = (Texture)Resources.Load("Bat/bat" + batArry[id - 1].artID);
				}
				else
				{
					textureUniform.mainTexture = (Texture)Resources.Load("Clothes/" + uniformArry[id - 1].artID);
				}
				OnSelectionChanged();
			}
			return;
		}
		int selectedColumn = table.GetSelectedColumn();
		if (selectedColumn > 0)
		{
			table.SetSelection(selectedColumn - 1, 0, true);
		}
	}

	/// <summary>
	/// Mirror of OnLeftClick moving forward; the table branch stops at the last column.
	/// </summary>
	public void OnRightClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
		{
			if (ShellManager.instance.ProposeClick(null))
			{
				id++;
				if (headNum == 1)
				{
					textureBat.mainTexture = (Texture)Resources.Load("Bat/bat" + batArry[id - 1].artID);
				}
				else
				{
					textureUniform.mainTexture = (Texture)Resources.Load("Clothes/" + uniformArry[id - 1].artID);
				}
				OnSelectionChanged();
			}
			return;
		}
		int selectedColumn = table.GetSelectedColumn();
		if (selectedColumn < table.GetColumnsCount() - 1)
		{
			table.SetSelection(selectedColumn + 1, 0, true);
		}
	}

	/// <summary>
	/// Acts only when bats aren't already shown and the shell accepts the click; Refresh runs first
	/// so OnSelectionChanged sees the new list and selection.
	/// </summary>
	public void BatClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if (headNum != 1 && ShellManager.instance.ProposeClick(null))
		{
			headNum = 1;
			Refresh();
			OnSelectionChanged();
		}
	}

	public void UniformClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if (headNum != 0 && ShellManager.instance.ProposeClick(null))
		{
			headNum = 0;
			Refresh();
			OnSelectionChanged();
		}
	}

	/// <summary>
	/// Buys the selected id in the current category; the result arrives in OnPurchaseFinished.
	/// </summary>
	public void BuyClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if (headNum == 0)
		{
			AppManager.instance.StorageManager.PurchaseUniform(id, OnPurchaseFinished);
		}
		else
		{
			AppManager.instance.StorageManager.PurchaseBat(id, OnPurchaseFinished);
		}
	}

	/// <summary>
	/// Reached through the Wear button, which OnSelectionChanged shows for owned items and unlocked
	/// bats 2 and 4. Bats are logged as id + 100, e.g. bat 3 logs 103.
	/// </summary>
	public void WearClick()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		if (headNum == 0)
		{
			Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemUse, id);
			AppManager.instance.StoreManager.myTeamData.uniform = id;
		}
		else
		{
			Platform.FlurryLogEvent(Flurry.Item, FlurryType.ItemUse, id + 100);
			AppManager.instance.StoreManager.myTeamData.bat = id;
		}
		OnSelectionChanged();
	}

	/// <summary>
	/// On success redraws the buttons and the top bar's currency totals; a failure leaves both
	/// unchanged.
	/// </summary>
	public void OnPurchaseFinished(bool success)
	{
		if (success)
		{
			OnSelectionChanged();
			ShellManager.instance.topMenu.Refresh();
		}
	}

	/// <summary>
	/// Rebuilds the list for headNum from storage data and selects the first column; array element
	/// 0 becomes id 1.
	/// </summary>
	public override void Refresh()
	{
		base.Refresh();
		table.Clear();
		if (headNum == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				active[i].active = true;
				UnActive[i].active = false;
			}
			uniformArry = AppManager.instance.StorageManager.UniformDataList.uniform;
			for (int j = 0; j < uniformArry.Length; j++)
			{
				AddUniformItem(j + 1, uniformArry[j].artID);
			}
		}
		else
		{
			for (int k = 0; k < 4; k++)
			{
				active[k].active = false;
				UnActive[k].active = true;
			}
			batArry = AppManager.instance.StorageManager.BatDataList.bat;
			for (int l = 0; l < batArry.Length; l++)
			{
				AddBatItem(l + 1, batArry[l].artID);
			}
		}
		table.SetSelection(0, 0, true);
	}

	/// <summary>
	/// A bat request flagged by the shell switches to bats once and clears the flag. The buttons
	/// are computed before the handler subscribes; OnExit must remove it, or each entry would add
	/// another.
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();
		if (ShellManager.instance.isBat)
		{
			headNum = 1;
			Refresh();
			OnSelectionChanged();
			ShellManager.instance.isBat = false;
		}
		table.SetSelection(0, 0, false);
		OnSelectionChanged();
		table.SelectionChangeEvent += OnSelectionChanged;
		if (headNum == 0)
		{
			for (int i = 0; i < 4; i++)
			{
				active[i].active = true;
				UnActive[i].active = false;
			}
		}
		else
		{
			for (int j = 0; j < 4; j++)
			{
				active[j].active = false;
				UnActive[j].active = true;
			}
		}
	}

	public override void OnExit()
	{
		base.OnExit();
		if (textureBat != null)
		{
			textureBat.gameObject.SetActiveRecursively(false);
		}
		if (textureBat != null)
		{
			textureUniform.gameObject.SetActiveRecursively(false);
		}
		table.SelectionChangeEvent -= OnSelectionChanged;
	}

	/// <summary>
	/// At low quality the id comes from the field and the active category's texture is shown.
	/// Otherwise the id is read from the table, and a missing or non-int selection leaves
	/// everything unchanged.
	/// </summary>
	private void OnSelectionChanged()
	{
		int? selectedId;
		if (QualityManager.CurrentQuality == QualityManager.Quality.Low)
		{
			selectedId = id;
			if (headNum == 0)
			{
				textureBat.gameObject.SetActiveRecursively(false);
				textureUniform.gameObject.SetActiveRecursively(true);
			}
			else
			{
				textureBat.gameObject.SetActiveRecursively(true);
				textureUniform.gameObject.SetActiveRecursively(false);
			}
		}
		else
		{
			selectedId = table.GetSelectedItemId() as int?;
		}
		if (!selectedId.HasValue)
		{
			return;
		}
		this.id = selectedId.Value;
		if (headNum == 0)
		{
			batArm.SetActiveRecursively(false);
			batHit.SetActiveRecursively(false);
			LockButton.SetActiveRecursively(false);
			// The left arrow hides at id 1 and the right arrow at the last id; with ClothNum 5, id
			// 5 shows only the left arrow.
			if (selectedId == 1)
			{
				leftButton.SetActiveRecursively(false);
				rightButton.SetActiveRecursively(true);
			}
			else if (selectedId == GlobeData.ClothNum)
			{
				leftButton.SetActiveRecursively(true);
				rightButton.SetActiveRecursively(false);
			}
			else
			{
				leftButton.SetActiveRecursively(true);
				rightButton.SetActiveRecursively(true);
			}
			// An owned uniform shows Current if worn and Wear if not, and the method returns
			// before the price is touched.
			if (AppManager.instance.StoreManager.myTeamData.uniformItem[this.id])
			{
				if (this.id == AppManager.instance.StoreManager.myTeamData.uniform)
				{
					BuyButton.SetActiveRecursively(false);
					CurrentButton.SetActiveRecursively(true);
					WearButton.SetActiveRecursively(false);
				}
				else
				{
					BuyButton.SetActiveRecursively(false);
					CurrentButton.SetActiveRecursively(false);
					WearButton.SetActiveRecursively(true);
				}
				return;
			}
			BuyButton.SetActiveRecursively(true);
			price.text = AppManager.instance.StorageManager.UniformDataList.GetPrice(this.id).ToString();
			if (AppManager.instance.StorageManager.UniformDataList.GetType(this.id) == 0)
			{
				spriteGem.active = false;
				spriteMoney.active = true;
			}
			else
			{
				spriteMoney.active = false;
				spriteGem.active = true;
			}
			CurrentButton.SetActiveRecursively(false);
			WearButton.SetActiveRecursively(false);
			return;
		}
		batArm.SetActiveRecursively(true);
		batHit.SetActiveRecursively(true);
		int batId = selectedId.Value;
		labelArm.text = "+" + AppManager.instance.StorageManager.BatDataList.GetPower(batId);
		labelHit.text = "+" + AppManager.instance.StorageManager.BatDataList.GetHit(batId);
		// Bonuses fill their bars out of 10: power 4 gives a fillAmount of 0.4.
		spriteArm.fillAmount = (float)AppManager.instance.StorageManager.BatDataList.GetPower(batId) / 10f;
		spriteHit.fillAmount = (float)AppManager.instance.StorageManager.BatDataList.GetHit(batId) / 10f;
		if (selectedId == 1)
		{
			leftButton.SetActiveRecursively(false);
			rightButton.SetActiveRecursively(true);
		}
		else if (selectedId == GlobeData.BatNum)
		{
			leftButton.SetActiveRecursively(true);
			rightButton.SetActiveRecursively(false);
		}
		else
		{
			leftButton.SetActiveRecursively(true);
			rightButton.SetActiveRecursively(true);
		}
		// Bats 2 and 4 never show Buy; they unlock at levels 7 and 49. A level-5 team sees "LV.7
		// TO GET" on bat 2, and at or above the level they act as owned.
		if (this.id == 2 || this.id == 4)
		{
			int requiredLevel = 0;
			if (this.id == 2)
			{
				requiredLevel = 7;
			}
			else
			{
				requiredLevel = 49;
			}
			if (AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask.levelNum < requiredLevel)
			{
				LockButton.SetActiveRecursively(true);
				labelLock.text = "LV." + requiredLevel + " TO GET";
				BuyButton.SetActiveRecursively(false);
				CurrentButton.SetActiveRecursively(false);
				WearButton.SetActiveRecursively(false);
			}
			else
			{
				LockButton.SetActiveRecursively(false);
				if (this.id == AppManager.instance.StoreManager.myTeamData.bat)
				{
					BuyButton.SetActiveRecursively(false);
					CurrentButton.SetActiveRecursively(true);
					WearButton.SetActiveRecursively(false);
				}
				else
				{
					BuyButton.SetActiveRecursively(false);
					CurrentButton.SetActiveRecursively(false);
					WearButton.SetActiveRecursively(true);
				}
			}
		}
		else if (AppManager.instance.StoreManager.myTeamData.batItem[this.id])
		{
			LockButton.SetActiveRecursively(false);
			if (this.id == AppManager.instance.StoreManager.myTeamData.bat)
			{
				BuyButton.SetActiveRecursively(false);
				CurrentButton.SetActiveRecursively(true);
				WearButton.SetActiveRecursively(false);
			}
			else
			{
				BuyButton.SetActiveRecursively(false);
				CurrentButton.SetActiveRecursively(false);
				WearButton.SetActiveRecursively(true);
			}
		}
		else
		{
			LockButton.SetActiveRecursively(false);
			BuyButton.SetActiveRecursively(true);
			price.text = AppManager.instance.StorageManager.BatDataList.GetPrice(this.id).ToString();
			if (AppManager.instance.StorageManager.BatDataList.GetType(this.id) == 0)
			{
				spriteGem.active = false;
				spriteMoney.active = true;
			}
			else
			{
				spriteMoney.active = false;
				spriteGem.active = true;
			}
			CurrentButton.SetActiveRecursively(false);
			WearButton.SetActiveRecursively(false);
		}
	}
}
