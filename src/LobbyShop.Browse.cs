using System;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;     
#endif
using GameAnalyticsSDK;
#if UNITY_PURCHASING
using UnityEngine.Purchasing;
#elif UNITY_EDITOR_WIN && UNITY_ANDROID
using UnityEngine.Purchasing;
#endif

public partial class LobbyShop : MonoBehaviour {	
	
	#region Shop Weapoons
	
	public void NextItemShop()
	{
		if (ShopInterface.SelectedCategory == ShopCategory.Primary)
		{
			if (ShopInterface.SelectedItem == ShopItem.MP5) {
				ShopInterface.SelectedItem = ShopItem.Ak47;
			} else if (ShopInterface.SelectedItem == ShopItem.Ak47) {
				ShopInterface.SelectedItem = ShopItem.M14;
			} else if (ShopInterface.SelectedItem == ShopItem.M14) {
				ShopInterface.SelectedItem = ShopItem.UZI;
			} else if (ShopInterface.SelectedItem == ShopItem.UZI) {
				ShopInterface.SelectedItem = ShopItem.Shotgun;
			} else if (ShopInterface.SelectedItem == ShopItem.Shotgun) {
                ShopInterface.SelectedItem = ShopItem.ShotgunBloky;
            } else if (ShopInterface.SelectedItem == ShopItem.ShotgunBloky) {
                ShopInterface.SelectedItem = ShopItem.Sniper;
            } else if (ShopInterface.SelectedItem == ShopItem.Sniper) {
                ShopInterface.SelectedItem = ShopItem.MP5Mod;
            } else if (ShopInterface.SelectedItem == ShopItem.MP5Mod) {
				ShopInterface.SelectedItem = ShopItem.UZIMod;
			} else if (ShopInterface.SelectedItem == ShopItem.UZIMod) {
				ShopInterface.SelectedItem = ShopItem.AK47Mod;
			} else if (ShopInterface.SelectedItem == ShopItem.AK47Mod) {
				ShopInterface.SelectedItem = ShopItem.AKSU;
			} else if (ShopInterface.SelectedItem == ShopItem.AKSU) {
				ShopInterface.SelectedItem = ShopItem.M14Mod;
			} else if (ShopInterface.SelectedItem == ShopItem.M14Mod) {
                ShopInterface.SelectedItem = ShopItem.SWD;
            } else if (ShopInterface.SelectedItem == ShopItem.SWD) {
				ShopInterface.SelectedItem = ShopItem.MP5;			
			}
		}
		
		if (ShopInterface.SelectedCategory == ShopCategory.Secondary)
		{
			if (ShopInterface.SelectedItem == ShopItem.DesertEagle) {
				ShopInterface.SelectedItem = ShopItem.Glok;
			} else if (ShopInterface.SelectedItem == ShopItem.Beretta) {
				ShopInterface.SelectedItem = ShopItem.DesertEagle;
			} else if (ShopInterface.SelectedItem == ShopItem.Glok) {
				ShopInterface.SelectedItem = ShopItem.Beretta;
			}
		}

        if (ShopInterface.SelectedCategory == ShopCategory.Meele) {
            if (ShopInterface.SelectedItem == ShopItem.Katana) {
                ShopInterface.SelectedItem = ShopItem.Knife;
            } else if (ShopInterface.SelectedItem == ShopItem.Knife) {
                ShopInterface.SelectedItem = ShopItem.Karambit;
            } else if (ShopInterface.SelectedItem == ShopItem.Karambit) {
                ShopInterface.SelectedItem = ShopItem.Hatchet;
            } else if (ShopInterface.SelectedItem == ShopItem.Hatchet) {
                ShopInterface.SelectedItem = ShopItem.Katana;
            }

        }

        if (ShopInterface.SelectedCategory == ShopCategory.Explosion) {
            if (ShopInterface.SelectedItem == ShopItem.Grenade) {
                ShopInterface.SelectedItem = ShopItem.Bazooka;
            } else if (ShopInterface.SelectedItem == ShopItem.Bazooka) {
                ShopInterface.SelectedItem = ShopItem.Grenade;
            }

        }

        FillWeapoonParameters();
		CalculatePriceAndAbility();
	}
	
	public void PrevItemShop()
	{
		if (ShopInterface.SelectedCategory == ShopCategory.Primary)
		{
			if (ShopInterface.SelectedItem == ShopItem.MP5) {
				ShopInterface.SelectedItem = ShopItem.SWD;
			} else if (ShopInterface.SelectedItem == ShopItem.Ak47) {
				ShopInterface.SelectedItem = ShopItem.MP5;
			} else if (ShopInterface.SelectedItem == ShopItem.M14) {
				ShopInterface.SelectedItem = ShopItem.Ak47;
			} else if (ShopInterface.SelectedItem == ShopItem.UZI) {
				ShopInterface.SelectedItem = ShopItem.M14;
			} else if (ShopInterface.SelectedItem == ShopItem.Shotgun) {
                ShopInterface.SelectedItem = ShopItem.UZI;
            } else if (ShopInterface.SelectedItem == ShopItem.ShotgunBloky) {
                ShopInterface.SelectedItem = ShopItem.Shotgun;
            }  else if (ShopInterface.SelectedItem == ShopItem.Sniper) {
				ShopInterface.SelectedItem = ShopItem.ShotgunBloky;
			} else if (ShopInterface.SelectedItem == ShopItem.MP5Mod) {
				ShopInterface.SelectedItem = ShopItem.Sniper;
			} else if (ShopInterface.SelectedItem == ShopItem.UZIMod) {
				ShopInterface.SelectedItem = ShopItem.MP5Mod;
			} else if (ShopInterface.SelectedItem == ShopItem.AK47Mod) {
				ShopInterface.SelectedItem = ShopItem.UZIMod;
			} else if (ShopInterface.SelectedItem == ShopItem.AKSU) {
				ShopInterface.SelectedItem = ShopItem.AK47Mod;
			} else if (ShopInterface.SelectedItem == ShopItem.M14Mod) {
				ShopInterface.SelectedItem = ShopItem.AKSU;
			} else if (ShopInterface.SelectedItem == ShopItem.SWD) {
				ShopInterface.SelectedItem = ShopItem.M14Mod;
			}
		}
		
		if (ShopInterface.SelectedCategory == ShopCategory.Secondary)
		{
			if (ShopInterface.SelectedItem == ShopItem.Glok) {
				ShopInterface.SelectedItem = ShopItem.DesertEagle;
			} else if (ShopInterface.SelectedItem == ShopItem.DesertEagle) {
				ShopInterface.SelectedItem = ShopItem.Beretta;
			} else if (ShopInterface.SelectedItem == ShopItem.Beretta) { 
				ShopInterface.SelectedItem = ShopItem.Glok;
			}
		}

        if (ShopInterface.SelectedCategory == ShopCategory.Meele) {
            if (ShopInterface.SelectedItem == ShopItem.Knife) {
                ShopInterface.SelectedItem = ShopItem.Katana;
            } else if (ShopInterface.SelectedItem == ShopItem.Karambit) {
                ShopInterface.SelectedItem = ShopItem.Knife;
            } else if (ShopInterface.SelectedItem == ShopItem.Hatchet) {
                ShopInterface.SelectedItem = ShopItem.Karambit;
            } else if (ShopInterface.SelectedItem == ShopItem.Katana) {
                ShopInterface.SelectedItem = ShopItem.Hatchet;
            } 
        }

        if (ShopInterface.SelectedCategory == ShopCategory.Explosion) {
            if (ShopInterface.SelectedItem == ShopItem.Grenade) {
                ShopInterface.SelectedItem = ShopItem.Bazooka;
            } else if (ShopInterface.SelectedItem == ShopItem.Bazooka) {
                ShopInterface.SelectedItem = ShopItem.Grenade;
            }
        }

        FillWeapoonParameters();
		CalculatePriceAndAbility();
	}

	public void ShowPrimaryWeapoons()
	{
		ShopInterface.SelectedCategory = ShopCategory.Primary;
		ShowPrevNextButtons();
		
		HideCategoryWeapoons();
        ShopByPanel.SetActive(true);
        ShopUpgradePanel.SetActive(true);
        ShopInterface.SelectedItem = ShopItem.MP5;

		FillWeapoonParameters();
		CalculatePriceAndAbility();
	}

    public void ShowMeele() {
        ShopInterface.SelectedCategory = ShopCategory.Meele;
        ShowPrevNextButtons();

        HideCategoryWeapoons();
        ShopByPanel.SetActive(true);
        ShopUpgradePanel.SetActive(true);
        ShopInterface.SelectedItem = ShopItem.Knife;

        FillWeapoonParameters();
        CalculatePriceAndAbility();
    }

    public void ShowSecondary()
	{
		ShopInterface.SelectedCategory = ShopCategory.Secondary;
		ShowPrevNextButtons();
		
		HideCategoryWeapoons();
        ShopByPanel.SetActive(true);
        ShopUpgradePanel.SetActive(true);
        ShopInterface.SelectedItem = ShopItem.Glok;

        FillWeapoonParameters();
		CalculatePriceAndAbility();
	}

    public void ShowExplosion() {
        ShopInterface.SelectedCategory = ShopCategory.Explosion;
        ShowPrevNextButtons();

        HideCategoryWeapoons();
        ShopByPanel.SetActive(true);
        ShopUpgradePanel.SetActive(true);
        ShopInterface.SelectedItem = ShopItem.Grenade;

        FillWeapoonParameters();
        CalculatePriceAndAbility();
    }

    public void SelectItem()
	{		
		if (ShopInterface.SelectedItem == ShopItem.Ak47) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.AK47Shop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.AK47Mod) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.AK47ModShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}
		
		if (ShopInterface.SelectedItem == ShopItem.AKSU) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.AKSUShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.M14) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.M14Shop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}
		
		if (ShopInterface.SelectedItem == ShopItem.M14Mod) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.M14ModShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.MP5) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.MP5Shop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.MP5Mod) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.MP5ModShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.UZI) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.UZIShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.UZIMod) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.UZIModShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.Sniper) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.SniperShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.SWD) {
			UnselectAllPrimaryWeapoons();
			LobbyInventory.SWDShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

        if (ShopInterface.SelectedItem == ShopItem.Shotgun) {
            UnselectAllPrimaryWeapoons();
            LobbyInventory.ShotgunShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }
        if (ShopInterface.SelectedItem == ShopItem.ShotgunBloky) {
            UnselectAllPrimaryWeapoons();
            LobbyInventory.ShotgunBlokyShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        if (ShopInterface.SelectedItem == ShopItem.Beretta) {
			UnselectAllSecondaryWeapoons();
			LobbyInventory.BerettaShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.Glok) {
			UnselectAllSecondaryWeapoons();
			LobbyInventory.GlokShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

		if (ShopInterface.SelectedItem == ShopItem.DesertEagle) {
			UnselectAllSecondaryWeapoons();
			LobbyInventory.DesertEagleShop.Selected = true;
			SelectButton.SetActive(false);
			UnSelectButton.SetActive(true);
		}

        if (ShopInterface.SelectedItem == ShopItem.Hatchet) {
            UnselectAllMeele();
            LobbyInventory.HatchetShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        if (ShopInterface.SelectedItem == ShopItem.Knife) {
            UnselectAllMeele();
            LobbyInventory.KnifeShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        if (ShopInterface.SelectedItem == ShopItem.Karambit) {
            UnselectAllMeele();
            LobbyInventory.KarambitShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        if (ShopInterface.SelectedItem == ShopItem.Katana) {
            UnselectAllMeele();
            LobbyInventory.KatanaShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        if (ShopInterface.SelectedItem == ShopItem.Grenade) {
            UnselectAllExplos();
            LobbyInventory.GrenadeShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        if (ShopInterface.SelectedItem == ShopItem.Bazooka) {
            UnselectAllExplos();
            LobbyInventory.BazookaShop.Selected = true;
            SelectButton.SetActive(false);
            UnSelectButton.SetActive(true);
        }

        StartCoroutine(LogIn.Instance.SetActiveWeapoonUserData());
	}

	public void UnselectAllPrimaryWeapoons()
	{
		LobbyInventory.AK47Shop.Selected = false;
		LobbyInventory.AKSUShop.Selected = false;
		LobbyInventory.M14Shop.Selected = false;
		LobbyInventory.MP5Shop.Selected = false;
		LobbyInventory.UZIShop.Selected = false;
		LobbyInventory.AK47ModShop.Selected = false;
		LobbyInventory.M14ModShop.Selected = false;
		LobbyInventory.MP5ModShop.Selected = false;
		LobbyInventory.UZIModShop.Selected = false;
		LobbyInventory.SniperShop.Selected = false;
		LobbyInventory.SWDShop.Selected = false;
        LobbyInventory.ShotgunShop.Selected = false;
        LobbyInventory.ShotgunBlokyShop.Selected = false;
    }

	public void UnselectAllSecondaryWeapoons()
	{
		LobbyInventory.BerettaShop.Selected = false;
		LobbyInventory.GlokShop.Selected = false;
		LobbyInventory.DesertEagleShop.Selected = false;
	}

    public void UnselectAllMeele() {
        LobbyInventory.KnifeShop.Selected = false;
        LobbyInventory.KarambitShop.Selected = false;
        LobbyInventory.HatchetShop.Selected = false;
        LobbyInventory.KatanaShop.Selected = false;
    }

    public void UnselectAllExplos() {
        LobbyInventory.GrenadeShop.Selected = false;
        LobbyInventory.BazookaShop.Selected = false;
    }

    public void UnSelectItem()
	{
	}

	public void ShowPrevNextButtons()
	{
		if (NextButton.activeSelf == false) {
			NextButton.SetActive(true);
		}
		if (PrevButton.activeSelf == false) {
			PrevButton.SetActive(true);
		}
	}

	public void HidePrevNextButtons()
	{
		if (NextButton.activeSelf == true) {
			NextButton.SetActive(false);
		}
		if (PrevButton.activeSelf == true) {
			PrevButton.SetActive(false);
		}
	}

	public void CloseAllOpenShopWeapoons()
	{
		if (AK47ShopModel.activeSelf == true) {
			AK47ShopModel.SetActive(false);
		}
		if (AKSUShopModel.activeSelf == true) {
			AKSUShopModel.SetActive(false);
		}
		if (M14ShopModel.activeSelf == true) {
			M14ShopModel.SetActive(false);
		}
		if (MP5ShopModel.activeSelf == true) {
			MP5ShopModel.SetActive(false);
		}
		if (UZIShopModel.activeSelf == true) {
			UZIShopModel.SetActive(false);
		}

		if (AK47ModShopModel.activeSelf == true) {
			AK47ModShopModel.SetActive(false);
		}
		if (M14ModShopModel.activeSelf == true) {
			M14ModShopModel.SetActive(false);
		}
		if (MP5ModShopModel.activeSelf == true) {
			MP5ModShopModel.SetActive(false);
		}
		if (UZIModShopModel.activeSelf == true) {
			UZIModShopModel.SetActive(false);
		}
		if (SniperShopModel.activeSelf == true) {
			SniperShopModel.SetActive(false);
		}
		if (SWDShopModel.activeSelf == true) {
			SWDShopModel.SetActive(false);
		}
        if (ShotgunShopModel.activeSelf == true) {
            ShotgunShopModel.SetActive(false);
        }
        if (ShotgunBlokyShopModel.activeSelf == true) {
            ShotgunBlokyShopModel.SetActive(false);
        }
        if (GrenadeShopModel.activeSelf == true) {
            GrenadeShopModel.SetActive(false);
        }
        if (BazookaShopModel.activeSelf == true) {
            BazookaShopModel.SetActive(false);
        }

        if (BerettaShopModel.activeSelf == true) {
			BerettaShopModel.SetActive(false);
		}
		if (GlokShopModel.activeSelf == true) {
			GlokShopModel.SetActive(false);
		}
		if (DesertEagleShopModel.activeSelf == true) {
			DesertEagleShopModel.SetActive(false);
		}

        if (KnifeShopModel.activeSelf == true) {
            KnifeShopModel.SetActive(false);
        }
        if (KarambitShopModel.activeSelf == true) {
            KarambitShopModel.SetActive(false);
        }
        if (HatchetShopModel.activeSelf == true) {
            HatchetShopModel.SetActive(false);
        }
        if (KatanaShopModel.activeSelf == true) {
            KatanaShopModel.SetActive(false);
        }

        CloseSkinWindow();
    }

    public void CloseWeapoonsInterface()
	{
		CloseAllOpenShopWeapoons();
		
		HidePrevNextButtons();


		if (ShopByPanel.activeSelf)
		{
			ShopByPanel.SetActive(false);
		}

		if (ShopUpgradePanel.activeSelf)
		{
            ShopUpgradePanel.SetActive(false);
        }
	}

    public void BackShopButton() {
        if (ShopPanel.activeSelf) {
            CloseShop();
            if (Options.Instance.OptionsButton) {
                Options.Instance.OptionsButton.SetActive(true);
            }
            PLobby.Instance.ServersOrStorePanel.SetActive(true);
            PLobby.Instance.BackButton.SetActive(false);
        }

        if (ShopInterface.SelectedCategory == ShopCategory.Primary || ShopInterface.SelectedCategory == ShopCategory.Secondary 
            || ShopInterface.SelectedCategory == ShopCategory.Meele || ShopInterface.SelectedCategory == ShopCategory.Explosion
            || ShopInterface.SelectedCategory == ShopCategory.Skin) {

            CloseAllOpenShopWeapoons();
            OpenShopButton();

            if (NextButton.activeSelf) {
                NextButton.SetActive(false);
            }
            if (PrevButton.activeSelf) {
                PrevButton.SetActive(false);
            }            
        }
    }
			
	#endregion

	#region GET MORE COINS
    public void ShowGetMoreCoinsWindow() {
        if (ShopInterface.SelectedCategory == ShopCategory.None) {
            if (MainPanel.Instance.StatisticPanel.transform.localScale.x == 0 && Options.Instance.gameObject.transform.localScale.x == 0) {
                GetMoreCoinsWindow.transform.localScale = new Vector3(1, 1, 1);

                if (PLobby.Instance) {
                    PLobby.Instance.ServersOrStorePanel.SetActive(false);
                }
            }
        }
    }

	public void HideGetMoreCoinsWindow()
	{
        GetMoreCoinsWindow.transform.localScale = new Vector3(0, 0, 0);
        if (PLobby.Instance) {
            PLobby.Instance.ServersOrStorePanel.SetActive(true);
        }
    }
		
	public void WatchRewardVideo()
	{
		if (TimerRewardVideo <= 0) {
			StartCoroutine(Advertiser.Instance.ShowAdsAwait());
		}
	}

	public void RewardVideoSetInactive() {
		RewardedVideoInactive.gameObject.SetActive(true);
		RewardedVideoActive.SetActive(false);

        TimerRewardVideo = 30;

        if (GameInfo.Lang == "RU") {
            RewardedVideoInactive.text = MenuLang.VideoAvailableInRU + TimerRewardVideo.ToString("00") + "...";
        } else if (GameInfo.Lang == "UA") {
            RewardedVideoInactive.text = MenuLang.VideoAvailableInUA + TimerRewardVideo.ToString("00") + "...";
        } else {
            RewardedVideoInactive.text = "VIDEO AVAILABLE IN " + TimerRewardVideo.ToString("00") + "...";
        }
		
		RewardedVideoAvalTimer.text = "0:" + TimerRewardVideo.ToString("00");
		RewardedVideoAvalTimer2.text = "0:" + TimerRewardVideo.ToString("00");
				
		RewarderVideoAvalCoin.GetComponent<Button>().interactable = false;
		RewarderVideoAvalCoin.GetComponent<Animator>().SetBool("Animate", false);
		RewarderVideoAvalButton.SetActive(false);
		RewarderVideoAvalButton2.SetActive(false);

        CancelInvoke("BlinkTakeGold");

        RewardedVideoAvalTimer.transform.localScale = new Vector3(1, 1, 1);
        RewardedVideoAvalTimer2.transform.localScale = new Vector3(1, 1, 1);
    }

	public void RewardVideoSetActive()
	{
		RewardedVideoInactive.gameObject.SetActive(false);
		RewardedVideoActive.SetActive(true);
		
		RewarderVideoAvalCoin.GetComponent<Button>().interactable = true;
		RewarderVideoAvalCoin.GetComponent<Animator>().SetBool("Animate", true);
		RewarderVideoAvalButton.SetActive(true);
		RewarderVideoAvalButton2.SetActive(true);

        InvokeRepeating("BlinkTakeGold", 1, 1);

        if (GameInfo.Lang == "RU") {
            RewardedVideoAvalTimer.text = MenuLang.TakeGoldCoinRU;
            RewardedVideoAvalTimer2.text = MenuLang.TakeGoldCoinRU;
        } else if (GameInfo.Lang == "UA") {
            RewardedVideoAvalTimer.text = MenuLang.TakeGoldCoinUA;
            RewardedVideoAvalTimer2.text = MenuLang.TakeGoldCoinUA;
        } else {
            RewardedVideoAvalTimer.text = "Take!";
            RewardedVideoAvalTimer2.text = "Take!";
        }
    }

    public void BlinkTakeGold() {
        if (RewardedVideoAvalTimer.transform.localScale.x > 0) {
            RewardedVideoAvalTimer.transform.localScale = new Vector3(0, 0, 0);
            RewardedVideoAvalTimer2.transform.localScale = new Vector3(0, 0, 0);
        } else {
            RewardedVideoAvalTimer.transform.localScale = new Vector3(1, 1, 1);
            RewardedVideoAvalTimer2.transform.localScale = new Vector3(1, 1, 1);
        }
    }
	
	public void RemoveGoldRevenue()
	{
		Invoke("RemoveGoldRevenueItself", 1.6f);
	}
			
	public void RemoveGoldRevenueItself()
	{
		GoldRevenueGO.SetActive(false);
	}
	#endregion

	private void Update()
	{
		#region Get more coins video
		if (InternalTimerRewardVideo <= Time.time && TimerRewardVideo > 0) {
			InternalTimerRewardVideo = Time.time + 1;
            TimerRewardVideo--;

            if (GameInfo.Lang == "RU") {
                RewardedVideoInactive.text = MenuLang.VideoAvailableInRU + TimerRewardVideo.ToString("00") + "...";
            } else if (GameInfo.Lang == "UA") {
                RewardedVideoInactive.text = MenuLang.VideoAvailableInUA + TimerRewardVideo.ToString("00") + "...";
            } else {
                RewardedVideoInactive.text = "VIDEO AVAILABLE IN " + TimerRewardVideo.ToString("00") + "...";
            }
			
			RewardedVideoAvalTimer.text = "0:" + TimerRewardVideo.ToString("00");
			RewardedVideoAvalTimer2.text = "0:" + TimerRewardVideo.ToString("00");

			RewarderVideoAvalButton.SetActive(false);
			RewarderVideoAvalButton2.SetActive(false);

            RewardedVideoAvalTimer.transform.localScale = new Vector3(1, 1, 1);
            RewardedVideoAvalTimer2.transform.localScale = new Vector3(1, 1, 1);

            RewarderVideoAvalCoin.GetComponent<Button>().interactable = false;
			RewarderVideoAvalCoin.GetComponent<Animator>().SetBool("Animate", false);
			
			if (TimerRewardVideo <= 0) {
				RewardVideoSetActive();
			}				
		}
		#endregion

		#region Skin selection
		if (Input.GetMouseButtonDown(0)) {        
			firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		
		if (Input.GetMouseButtonUp(0)) {
			Vector2 secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			Vector3 currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y, 10f);
			currentSwipe.Normalize();

			if (currentSwipe.x < -0.99 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
				if (ShopInterface.SelectedCategory == ShopCategory.Skin) {
					PrevSkin();
				}
			} 
			
			if (currentSwipe.x > 0.99 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
				if (ShopInterface.SelectedCategory == ShopCategory.Skin) {
					NextSkin();
				}
			}
		}
		#endregion

		if (GameControllerExample.GetPrizeB) {
			if (PLobby.Instance) {
				PLobby.Instance.GetPrize(5);
				GameControllerExample.GetPrizeB = false;
			}
		}
	}

	public void CloseSkinWindow()
	{
		PlayerSkinPanel.SetActive(false);
		PlayerTerror.SetActive(false);
		PlayerContra.SetActive(false);
		ApplyGameSkin();
	}

	public void OpenSkinWindow()
	{
		PlayerSkinPanel.SetActive(true);
		PlayerTerror.SetActive(true);
		PlayerContra.SetActive(true);
		ShopInterface.SelectedCategory = ShopCategory.Skin;

		TempSkin = GameInfo.MySkin;
		ApplyMenuSkin(TempSkin);
		HideCategoryWeapoons();
	}

	public void NextSkin()
	{
		if (TempSkin == PlayerSkin.Soldier) {
			TempSkin = PlayerSkin.Ranger;
		} else if (TempSkin == PlayerSkin.Ranger) {
			TempSkin = PlayerSkin.SoldierGirl;
		} else if (TempSkin == PlayerSkin.SoldierGirl) {
			TempSkin = PlayerSkin.Sniper;
        } else if (TempSkin == PlayerSkin.Sniper) {
            TempSkin = PlayerSkin.Specnaz;
        } else if (TempSkin == PlayerSkin.Specnaz) {
            TempSkin = PlayerSkin.Pool;
        } else if (TempSkin == PlayerSkin.Pool) {
            TempSkin = PlayerSkin.Mortal;
        } else if (TempSkin == PlayerSkin.Mortal) {
            TempSkin = PlayerSkin.Anime;
		} else if (TempSkin == PlayerSkin.Anime) {
			TempSkin = PlayerSkin.Soldier;
		}else {
			TempSkin = PlayerSkin.Soldier;
		}

		ApplyMenuSkin(TempSkin);
		CheckAvalSkins();
	}
}
