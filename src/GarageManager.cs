/*
 * Runs the garage screen: on Start it restores which car, paint and decal were last used and which
 * were bought, then shows that car with its saved textures. Ownership is held as flags (1 owned, 0
 * not) indexed by car and then by paint or decal slot, with car 0 and each car's slot 0 preset as
 * owned and every other flag read back from ObscuredPrefs. The public methods change carNum,
 * carPaintNum and carDecalNum, swap the body's _MainTex and _DecalTex textures, and show the buy
 * or use button that fits each item's flags. Purchases subtract from mMenu.moneyValue and save
 * both the new balance and the owned flag. Buying or using an item writes LastCarUsed,
 * LastPaintUsed and LastDecalUsed so the next Start restores the same look.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GarageManager : MonoBehaviour
{
    public mGUI mainGUI;
    
    public MainMenu mMenu;

    public GameObject garageCar;
    public GameObject garageCarBody;

    /// <summary>
    /// Index of the car on show; it picks the prefab, the texture paths and the row of every paint
    /// and decal array, and the next/previous methods keep it between 0 and carBought.Length - 1.
    /// </summary>
    public ObscuredInt carNum;
    /// <summary>
    /// One flag per car, 1 owned and 0 not; its length sets how many cars can be browsed and how
    /// many rows the paint and decal arrays get.
    /// </summary>
    public ObscuredInt[] carBought;
    /// <summary>
    /// Car prices indexed by carNum; Garage_Car_Buy reads carPrice[carNum], so every browsable car
    /// needs an entry here.
    /// </summary>
    public ObscuredInt[] carPrice;

    /// <summary>
    /// Paint slot previewed for the current car; reset to 0 whenever the car changes.
    /// </summary>
    public ObscuredInt carPaintNum;
    /// <summary>
    /// Rows are cars and columns are paint slots; rows may differ in length, and a row's length is
    /// how many paints that car can cycle through.
    /// </summary>
    public ObscuredInt[][] carPaintBought;
    /// <summary>
    /// Paint prices by slot, shared by every car; slot 0 costs nothing.
    /// </summary>
    public ObscuredInt[] carPaintPrice;

    public ObscuredInt carDecalNum;
    /// <summary>
    /// Same layout as carPaintBought, for decal slots.
    /// </summary>
    public ObscuredInt[][] carDecalBought;
    public ObscuredInt[] carDecalPrice;

    private void Start()
    {
        // Order matters: the car step sets carNum, carBought and garageCarBody, which the paint
        // and decal steps read.
        Init_Bought_Cars();
        Init_Bought_Paints();
        Init_Bought_Decals();
    }

    private void Init_Bought_Cars()
    {
        // Restores the saved car index; with nothing saved it reads as 0.
        carNum = ObscuredPrefs.GetInt("LastCarUsed");

        // A car already assigned is kept; otherwise the prefab for carNum is spawned at (5, 0, 0),
        // e.g. carNum 2 loads Prefabs/Garage_Cars/GarageCar_2.
        if (garageCar == null)
        {
            garageCar = Instantiate(Resources.Load("Prefabs/Garage_Cars/GarageCar_" + carNum), new Vector3(5f, 0f, 0f), Quaternion.identity) as GameObject;
        }

        // The body is found by tag rather than through garageCar, so only one object tagged
        // CarBody should be active when this runs.
        garageCarBody = GameObject.FindGameObjectWithTag("CarBody");

        // Entry 0 stays 1 because car 0 is never loaded from prefs; the other entries are
        // overwritten by the loop below.
        carBought = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
        };

        carPrice = new ObscuredInt[]
        {
            0,
            28000,
            84000,
            224000,
            420000,
            756000,
            1112000,
            1736000,
            2500000
        };

        // Starts at 1 so car 0 keeps its built-in ownership; for car 2 the key is Car_Bought_2.
        for (ObscuredInt i = 1; i <= carBought.Length - 1; i++)
        {
            carBought[i] = ObscuredPrefs.GetInt("Car_Bought_" + i);
        }

        // Shows the car's one-based position, e.g. carNum 0 shows x1.
        mainGUI.label[39].text = "x" + (carNum + 1).ToString();
    }

    private void Init_Bought_Paints()
    {
        carPaintPrice = new ObscuredInt[]
        {
            0, //Default
            1000,
            1000,
            2000,
            2000,
            2000,
            4000,
            4000,
            4000
        };

        // One row per car; every row below carBought.Length must be filled before the load loop
        // dereferences it.
        carPaintBought = new ObscuredInt[carBought.Length][];

        // Each row's length fixes how many paint slots that car offers; slot 0 is preset owned,
        // the rest are overwritten from prefs.
        carPaintBought[0] = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0,
        };

        carPaintBought[1] = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0,
        };

        carPaintBought[2] = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
            0,
            0,
            0,
            0,
            0,
        };

        // A one-slot row leaves car 3 with only the default paint, so the load loop skips it and
        // cycling always lands on slot 0.
        carPaintBought[3] = new ObscuredInt[]
        {
            1
        };

        // Slot 0 is never read; for car 1 and paint 3 the key is Car_1_Paint_Bought_3.
        for (ObscuredInt car = 0; car < carPaintBought.Length; car++)
        {
            for (ObscuredInt paint = 1; paint < carPaintBought[car].Length; paint++)
            {
                carPaintBought[car][paint] = ObscuredPrefs.GetInt("Car_" + car + "_Paint_Bought_" + paint);
            }
        }

        carPaintNum = ObscuredPrefs.GetInt("LastPaintUsed");

        // Texture is loaded by car and slot, e.g. car 2 with paint 5 loads
        // Car_Paints/Car_2_Color_5.
        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);
    }

    private void Init_Bought_Decals()
    {
        // Decal prices by slot, shared by every car; slot 0 costs nothing.
        carDecalPrice = new ObscuredInt[]
        {
            0, //Default
            4000,
            8000,
            12000,
            16000,
            20000
        };

        carDecalBought = new ObscuredInt[carBought.Length][];

        carDecalBought[0] = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
            0,
            0,
        };

        carDecalBought[1] = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
            0,
            0,
        };

        // Car 2's row has five slots, so it offers decals 0 to 4 only.
        carDecalBought[2] = new ObscuredInt[]
        {
            1,
            0,
            0,
            0,
            0,
        };

        // Car 3 has only the default decal.
        carDecalBought[3] = new ObscuredInt[]
        {
            1
        };

        // Same loading as for paints, with keys such as Car_1_Decal_Bought_2.
        for (ObscuredInt car = 0; car < carDecalBought.Length; car++)
        {
            for (ObscuredInt decal = 1; decal < carDecalBought[car].Length; decal++)
            {
                carDecalBought[car][decal] = ObscuredPrefs.GetInt("Car_" + car + "_Decal_Bought_" + decal);
            }
        }

        carDecalNum = ObscuredPrefs.GetInt("LastDecalUsed");

        // The decal goes on the material's _DecalTex slot, leaving the paint on _MainTex in place.
        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);
    }

    /// <summary>
    /// Cycles the previewed paint, wrapping to 0 after the last slot of the car's row, e.g. car 0
    /// has nine slots so slot 8 goes back to 0; then shows use if paint and car are owned, buy with
    /// the price in label[10] if only the car is owned, and neither otherwise.
    /// </summary>
    public void Garage_Car_Paint_Next()
    {
        // The bound is the current car's row length, not carPaintPrice, so car 3 with a one-slot
        // row always takes the else branch.
        if (carPaintNum < carPaintBought[carNum].Length - 1)
        {
            carPaintNum += 1;

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);

            // Both flags count: a paint can't be bought or used until its car is owned.
            if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
            {
                mainGUI.carPaintBuyButton.SetActive(false);
                mainGUI.carPaintUseButton.SetActive(true);
            }
            else if (carPaintBought[carNum][carPaintNum] == 0 && carBought[carNum] == 1)
            {
                mainGUI.label[10].text = carPaintPrice[carPaintNum].ToString();
                mainGUI.carPaintBuyButton.SetActive(true);
                mainGUI.carPaintUseButton.SetActive(false);
            }
            else
            {
                mainGUI.carPaintBuyButton.SetActive(false);
                mainGUI.carPaintUseButton.SetActive(false);
            }
        }
        else
        {
            carPaintNum = 0;

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);

            if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
            {
                mainGUI.carPaintBuyButton.SetActive(false);
                mainGUI.carPaintUseButton.SetActive(true);
            }
            else if (carPaintBought[carNum][carPaintNum] == 0 && carBought[carNum] == 1)
            {
                mainGUI.label[10].text = carPaintPrice[carPaintNum].ToString();
                mainGUI.carPaintBuyButton.SetActive(true);
                mainGUI.carPaintUseButton.SetActive(false);
            }
            else
            {
                mainGUI.carPaintBuyButton.SetActive(false);
                mainGUI.carPaintUseButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Buys the previewed paint when the balance covers carPaintPrice[carPaintNum], the paint isn't
    /// owned and the car is; e.g. 5000 with slot 3 at 2000 leaves 3000, saved at once under
    /// MoneyValue.
    /// </summary>
    public void Garage_Car_Paint_Buy()
    {
        if (mMenu.moneyValue >= carPaintPrice[carPaintNum] && carPaintBought[carNum][carPaintNum] == 0 && carBought[carNum] == 1)
        {
            mMenu.moneyValue -= carPaintPrice[carPaintNum];

            ObscuredPrefs.SetInt("MoneyValue", mMenu.moneyValue);

            // Memory and prefs are both updated so ownership survives a restart.
            carPaintBought[carNum][carPaintNum] = 1;

            ObscuredPrefs.SetInt("Car_" + carNum + "_Paint_Bought_" + carPaintNum, 1);

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);
            mainGUI.label[2].text = mMenu.moneyValue.ToString();
            mainGUI.carPaintBuyButton.SetActive(false);
            mainGUI.carPaintUseButton.SetActive(true);

            // Buying also equips the paint as the last one used.
            ObscuredPrefs.SetInt("LastPaintUsed", carPaintNum);
            // When LastCarUsed differs, the stored decal belonged to another car, so it's cleared
            // to 0 before this car becomes the last used.
            if (ObscuredPrefs.GetInt("LastCarUsed") != carNum)
            {
                ObscuredPrefs.SetInt("LastDecalUsed", 0);
            }
            ObscuredPrefs.SetInt("LastCarUsed", carNum);

            // The previewed decal is kept only if this car owns it; otherwise LastDecalUsed stays
            // as set above.
            if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
            {
                ObscuredPrefs.SetInt("LastDecalUsed", carDecalNum);
            }
        }
    }

    /// <summary>
    /// Equips the previewed paint when it and the car are owned, with the same last-used
    /// bookkeeping as a purchase but spending nothing.
    /// </summary>
    public void Garage_Car_Paint_Use()
    {
        if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
        {
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);

            ObscuredPrefs.SetInt("LastPaintUsed", carPaintNum);
            if (ObscuredPrefs.GetInt("LastCarUsed") != carNum)
            {
                ObscuredPrefs.SetInt("LastDecalUsed", 0);
            }
            ObscuredPrefs.SetInt("LastCarUsed", carNum);

            if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
            {
                ObscuredPrefs.SetInt("LastDecalUsed", carDecalNum);
            }
        }
    }

    /// <summary>
    /// Same cycling and button logic as for paint, using the car's decal row, _DecalTex and
    /// label[11].
    /// </summary>
    public void Garage_Car_Decal_Next()
    {
        if (carDecalNum < carDecalBought[carNum].Length - 1)
        {
            carDecalNum += 1;

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);

            if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
            {
                mainGUI.carDecalBuyButton.SetActive(false);
                mainGUI.carDecalUseButton.SetActive(true);
            }
            else if (carDecalBought[carNum][carDecalNum] == 0 && carBought[carNum] == 1)
            {
                mainGUI.label[11].text = carDecalPrice[carDecalNum].ToString();
                mainGUI.carDecalBuyButton.SetActive(true);
                mainGUI.carDecalUseButton.SetActive(false);
            }
            else
            {
                mainGUI.carDecalBuyButton.SetActive(false);
                mainGUI.carDecalUseButton.SetActive(false);
            }
        }
        else
        {
            carDecalNum = 0;

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);

            if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
            {
                mainGUI.carDecalBuyButton.SetActive(false);
                mainGUI.carDecalUseButton.SetActive(true);
            }
            else if (carDecalBought[carNum][carDecalNum] == 0 && carBought[carNum] == 1)
            {
                mainGUI.label[11].text = carDecalPrice[carDecalNum].ToString();
                mainGUI.carDecalBuyButton.SetActive(true);
                mainGUI.carDecalUseButton.SetActive(false);
            }
            else
            {
                mainGUI.carDecalBuyButton.SetActive(false);
                mainGUI.carDecalUseButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Mirrors the paint purchase: checks balance, decal flag and car flag, then deducts, saves the
    /// balance and flag, and equips.
    /// </summary>
    public void Garage_Car_Decal_Buy()
    {
        if (mMenu.moneyValue >= carDecalPrice[carDecalNum] && carDecalBought[carNum][carDecalNum] == 0 && carBought[carNum] == 1)
        {
            mMenu.moneyValue -= carDecalPrice[carDecalNum];

            ObscuredPrefs.SetInt("MoneyValue", mMenu.moneyValue);

            carDecalBought[carNum][carDecalNum] = 1;

            ObscuredPrefs.SetInt("Car_" + carNum + "_Decal_Bought_" + carDecalNum, 1);

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);
            mainGUI.label[2].text = mMenu.moneyValue.ToString();
            mainGUI.carDecalBuyButton.SetActive(false);
            mainGUI.carDecalUseButton.SetActive(true);

            ObscuredPrefs.SetInt("LastDecalUsed", carDecalNum);
            // Roles swap with the paint version: when the car changes the stored paint is cleared,
            // then restored below if the previewed paint is owned.
            if (ObscuredPrefs.GetInt("LastCarUsed") != carNum)
            {
                ObscuredPrefs.SetInt("LastPaintUsed", 0);
            }
            ObscuredPrefs.SetInt("LastCarUsed", carNum);

            if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
            {
                ObscuredPrefs.SetInt("LastPaintUsed", carPaintNum);
            }
        }
    }

    /// <summary>
    /// Equips an owned decal with the same last-used rules as its purchase.
    /// </summary>
    public void Garage_Car_Decal_Use()
    {
        if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
        {
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);

            ObscuredPrefs.SetInt("LastDecalUsed", carDecalNum);
            if (ObscuredPrefs.GetInt("LastCarUsed") != carNum)
            {
                ObscuredPrefs.SetInt("LastPaintUsed", 0);
            }
            ObscuredPrefs.SetInt("LastCarUsed", carNum);

            if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
            {
                ObscuredPrefs.SetInt("LastPaintUsed", carPaintNum);
            }
        }
    }

    /// <summary>
    /// Advances one car, stopping at the last index instead of wrapping.
    /// </summary>
    public void Garage_Car_Next()
    {
        if (carNum < carBought.Length - 1)
        {
            carNum += 1;

            // Destroy takes effect at the end of the frame, so the body of the new car is looked
            // up a frame later in SwitchCarNext.
            Destroy(garageCar);

            garageCar = Instantiate(Resources.Load("Prefabs/Garage_Cars/GarageCar_" + carNum), new Vector3(5f, 0f, 0f), Quaternion.identity) as GameObject;

            // Started by name, so the coroutine's method name must match this string.
            StartCoroutine("SwitchCarNext");

            // Needs an entry in LangManager.carNames for every car index.
            mainGUI.label[33].text = LangManager.carNames[carNum];
            mainGUI.label[39].text = "x" + (carNum + 1).ToString();
        }
    }

    /// <summary>
    /// Moves back one car, stopping at 0.
    /// </summary>
    public void Garage_Car_Previous()
    {
        if (carNum > 0)
        {
            carNum -= 1;

            Destroy(garageCar);

            garageCar = Instantiate(Resources.Load("Prefabs/Garage_Cars/GarageCar_" + carNum), new Vector3(5f, 0f, 0f), Quaternion.identity) as GameObject;

            StartCoroutine("SwitchCarPrev");

            mainGUI.label[33].text = LangManager.carNames[carNum];
            mainGUI.label[39].text = "x" + (carNum + 1).ToString();
        }
    }

    /// <summary>
    /// Buys the car on show if affordable and not owned; e.g. 30000 buys car 1 at 28000 and leaves
    /// 2000.
    /// </summary>
    public void Garage_Car_Buy()
    {
        if (mMenu.moneyValue >= carPrice[carNum] && carBought[carNum] == 0)
        {
            mMenu.moneyValue -= carPrice[carNum];

            ObscuredPrefs.SetInt("MoneyValue", mMenu.moneyValue);

            carBought[carNum] = 1;

            ObscuredPrefs.SetInt("Car_Bought_" + carNum, 1);

            // A new car starts on the default paint and decal, which are owned from the start, and
            // that look is saved as the last used.
            carDecalNum = 0;
            carPaintNum = 0;

            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);
            mainGUI.label[2].text = mMenu.moneyValue.ToString();
            mainGUI.carBuyButton.SetActive(false);
            mainGUI.carUseButton.SetActive(true);

            ObscuredPrefs.SetInt("LastCarUsed", carNum);
            ObscuredPrefs.SetInt("LastPaintUsed", 0);
            ObscuredPrefs.SetInt("LastDecalUsed", 0);
        }
    }

    /// <summary>
    /// Saves the shown car as last used and applies its previewed paint and decal, falling back to
    /// slot 0 for any that isn't owned.
    /// </summary>
    public void Garage_Car_Use()
    {
        ObscuredPrefs.SetInt("LastCarUsed", carNum);

        // Decal and paint each fall back independently.
        if (carDecalBought[carNum][carDecalNum] == 1)
        {
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);

            ObscuredPrefs.SetInt("LastDecalUsed", carDecalNum);
        }
        else
        {
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_0") as Texture);

            ObscuredPrefs.SetInt("LastDecalUsed", 0);
        }

        if (carPaintBought[carNum][carPaintNum] == 1)
        {
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);

            ObscuredPrefs.SetInt("LastPaintUsed", carPaintNum);
        }
        else
        {
            garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_0") as Texture);

            ObscuredPrefs.SetInt("LastPaintUsed", 0);
        }
    }

    /// <summary>
    /// Runs a frame after the swap so the destroyed car's body is gone and FindWithTag returns the
    /// new one.
    /// </summary>
    private IEnumerator SwitchCarNext()
    {
        yield return 0;

        garageCarBody = GameObject.FindWithTag("CarBody");

        // Each car's preview starts on the default paint and decal.
        carPaintNum = 0;
        carDecalNum = 0;

        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);
        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);

        if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
        {
            mainGUI.carPaintBuyButton.SetActive(false);
            mainGUI.carPaintUseButton.SetActive(true);
        }
        else if (carPaintBought[carNum][carPaintNum] == 0 && carBought[carNum] == 1)
        {
            mainGUI.label[10].text = carPaintPrice[carPaintNum].ToString();
            mainGUI.carPaintBuyButton.SetActive(true);
            mainGUI.carPaintUseButton.SetActive(false);
        }
        else
        {
            mainGUI.carPaintBuyButton.SetActive(false);
            mainGUI.carPaintUseButton.SetActive(false);
        }

        if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
        {
            mainGUI.carDecalBuyButton.SetActive(false);
            mainGUI.carDecalUseButton.SetActive(true);
        }
        else if (carDecalBought[carNum][carDecalNum] == 0 && carBought[carNum] == 1)
        {
            mainGUI.label[11].text = carDecalPrice[carDecalNum].ToString();
            mainGUI.carDecalBuyButton.SetActive(true);
            mainGUI.carDecalUseButton.SetActive(false);
        }
        else
        {
            mainGUI.carDecalBuyButton.SetActive(false);
            mainGUI.carDecalUseButton.SetActive(false);
        }

        // Car buttons: use if owned, buy with the price in label[9] if not.
        if (carBought[carNum] == 1)
        {
            mainGUI.carBuyButton.SetActive(false);
            mainGUI.carUseButton.SetActive(true);
        }
        else if (carBought[carNum] == 0)
        {
            mainGUI.label[9].text = carPrice[carNum].ToString();
            mainGUI.carBuyButton.SetActive(true);
            mainGUI.carUseButton.SetActive(false);
        }
    }

    /// <summary>
    /// Same as SwitchCarNext, after moving back a car.
    /// </summary>
    private IEnumerator SwitchCarPrev()
    {
        yield return 0;

        garageCarBody = GameObject.FindWithTag("CarBody");

        carPaintNum = 0;
        carDecalNum = 0;

        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);
        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);
        
        if (carPaintBought[carNum][carPaintNum] == 1 && carBought[carNum] == 1)
        {
            mainGUI.carPaintBuyButton.SetActive(false);
            mainGUI.carPaintUseButton.SetActive(true);
        }
        else if (carPaintBought[carNum][carPaintNum] == 0 && carBought[carNum] == 1)
        {
            mainGUI.label[10].text = carPaintPrice[carPaintNum].ToString();
            mainGUI.carPaintBuyButton.SetActive(true);
            mainGUI.carPaintUseButton.SetActive(false);
        }
        else
        {
            mainGUI.carPaintBuyButton.SetActive(false);
            mainGUI.carPaintUseButton.SetActive(false);
        }

        if (carDecalBought[carNum][carDecalNum] == 1 && carBought[carNum] == 1)
        {
            mainGUI.carDecalBuyButton.SetActive(false);
            mainGUI.carDecalUseButton.SetActive(true);
        }
        else if (carDecalBought[carNum][carDecalNum] == 0 && carBought[carNum] == 1)
        {
            mainGUI.label[11].text = carDecalPrice[carDecalNum].ToString();
            mainGUI.carDecalBuyButton.SetActive(true);
            mainGUI.carDecalUseButton.SetActive(false);
        }
        else
        {
            mainGUI.carDecalBuyButton.SetActive(false);
            mainGUI.carDecalUseButton.SetActive(false);
        }

        if (carBought[carNum] == 1)
        {
            mainGUI.carBuyButton.SetActive(false);
            mainGUI.carUseButton.SetActive(true);
        }
        else if (carBought[carNum] == 0)
        {
            mainGUI.label[9].text = carPrice[carNum].ToString();
            mainGUI.carBuyButton.SetActive(true);
            mainGUI.carUseButton.SetActive(false);
        }
    }

    /// <summary>
    /// Waits a frame, finds the tagged body again and reapplies the current paint and decal without
    /// resetting them or changing any button.
    /// </summary>
    private IEnumerator FindCarBody()
    {
        yield return 0;

        garageCarBody = GameObject.FindWithTag("CarBody");

        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + carPaintNum) as Texture);
        garageCarBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + carDecalNum) as Texture);
    }
}
