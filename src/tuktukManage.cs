/*
 * Spawns the player's chosen vehicle at a spawn point that depends on the mode and level, and
 * moves the RCC camera. The spawn points are this object's transforms, collected once in Start.
 * Start then picks a prefab from the SELECTED_BUS pref, moves the camera to the point for
 * level.levelno, and instantiates the vehicle. Last, it hands the Player-tagged object's car
 * controller to the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class tuktukManage : MonoBehaviour
{

    /// <summary>
    /// Holds the spawned vehicle instance. It stays null if neither mode branch spawns one.
    /// </summary>
    GameObject Auto;
    public GameObject Tuktukprefab;
    /// <summary>
    /// Found in Awake, which runs before Start, so camerapos and the final playerCar assignment can
    /// use it.
    /// </summary>
    RCC_Camera rccmainCamera;
    /// <summary>
    /// Filled in Start from GetComponentsInChildren, which also returns this object's own
    /// transform. Index 0 is therefore the parent itself, and spawn points begin at index 1.
    /// </summary>
    public List<GameObject> TukTukPosList = new List<GameObject>();
    /// <summary>
    /// Must hold at least six prefabs for SELECTED_BUS values 1 to 6. Index 0 is also the fallback.
    /// </summary>
    public List<GameObject> TukTukprefabList = new List<GameObject>();

    void Awake()
    {
        rccmainCamera = FindObjectOfType<RCC_Camera>();
    }

    // Use this for initialization
    void Start()
    {
        // The list is appended to and never cleared. Any entries set in the Inspector come first
        // and would shift every index used below.
        Transform[] pathTransforms = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform path in pathTransforms)
        {
            TukTukPosList.Add(path.gameObject);
        }

        // MODE must match Free or Challange exactly. Any other value skips the camera move and the
        // spawn, but the Player lookup below still runs.
        if (PlayerPrefs.GetString("MODE") == "Free")
        {

            camerapos();
            SelectTukTuk();

            // Free mode always spawns at point 1, whatever the level, while camerapos still uses
            // the level's point. For example, at level 5 the camera goes to point 5 and the
            // vehicle to point 1.
            Auto = Instantiate(Tuktukprefab, TukTukPosList[1].transform.position, TukTukPosList[1].transform.localRotation);
        }
        else if (PlayerPrefs.GetString("MODE") == "Challange")
        {
            camerapos();
            SelectTukTuk();

            // Challenge mode spawns at the point whose index equals level.levelno, the same point
            // the camera was moved to.
            TuktukInititionPosition();
        }

        // Runs after Instantiate, so a vehicle spawned above is already in the scene for the tag
        // lookup. It throws if no object is tagged Player or if that object has no
        // RCC_CarControllerV3.
        rccmainCamera.playerCar = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();


    }

    /// <summary>
    /// Moves the camera to the spawn point whose list index equals level.levelno. Every case from 1
    /// to 20 follows that rule, so level 7 uses TukTukPosList[7].
    /// </summary>
    void camerapos()
    {
        // Needs at least levelno + 1 entries in the list: the parent plus levelno points. Fewer
        // entries throw an index error.
        switch (level.levelno)
        {

            case 1:
                rccmainCamera.transform.position = TukTukPosList[1].transform.position;
                break;
            case 2:
                rccmainCamera.transform.position = TukTukPosList[2].transform.position;
                break;
            case 3:
                rccmainCamera.transform.position = TukTukPosList[3].transform.position;
                break;
            case 4:
                rccmainCamera.transform.position = TukTukPosList[4].transform.position;
                break;
            case 5:
                rccmainCamera.transform.position = TukTukPosList[5].transform.position;
                break;
            case 6:
                rccmainCamera.transform.position = TukTukPosList[6].transform.position;
                break;
            case 7:
                rccmainCamera.transform.position = TukTukPosList[7].transform.position;
                print("7");
                break;
            case 8:
                rccmainCamera.transform.position = TukTukPosList[8].transform.position;
                break;
            case 9:
                rccmainCamera.transform.position = TukTukPosList[9].transform.position;
                break;
            case 10:
                rccmainCamera.transform.position = TukTukPosList[10].transform.position;
                break;

            case 11:
                rccmainCamera.transform.position = TukTukPosList[11].transform.position;
                break;
            case 12:
                rccmainCamera.transform.position = TukTukPosList[12].transform.position;
                break;
            case 13:
                rccmainCamera.transform.position = TukTukPosList[13].transform.position;
                break;
            case 14:
                rccmainCamera.transform.position = TukTukPosList[14].transform.position;
                break;
            case 15:
                rccmainCamera.transform.position = TukTukPosList[15].transform.position;
                break;
            case 16:
                rccmainCamera.transform.position = TukTukPosList[16].transform.position;
                break;
            case 17:
                rccmainCamera.transform.position = TukTukPosList[17].transform.position;
                break;
            case 18:
                rccmainCamera.transform.position = TukTukPosList[18].transform.position;
                break;
            case 19:
                rccmainCamera.transform.position = TukTukPosList[19].transform.position;
                break;
            case 20:
                rccmainCamera.transform.position = TukTukPosList[20].transform.position;
                break;
            // A levelno outside 1 to 20 leaves the camera where it is.
            default:
                break;
        }
    }


    /// <summary>
    /// Replaces the prefab assigned in the Inspector with one from TukTukprefabList, chosen by the
    /// stored selection.
    /// </summary>
    void SelectTukTuk()
    {
        print("select" + PlayerPrefs.GetInt("SELECTED_BUS"));

        // A SELECTED_BUS value n from 1 to 6 maps to list index n - 1. For example, 3 picks
        // TukTukprefabList[2].
        switch (PlayerPrefs.GetInt("SELECTED_BUS"))
        {

            case 1:

                print("black");
                Tuktukprefab = TukTukprefabList[0];
                break;
            case 2:
                print("Green");
                Tuktukprefab = TukTukprefabList[1];
                break;
            case 3:
                print("THai");
                Tuktukprefab = TukTukprefabList[2];
                break;
            case 4:
                print("THai");
                Tuktukprefab = TukTukprefabList[3];
                break;
            case 5:
                print("THai");
                Tuktukprefab = TukTukprefabList[4];
                break;
            case 6:
                print("THai");
                Tuktukprefab = TukTukprefabList[5];
                break;
            // A missing key reads as 0 and falls here, as does any value above 6. Both use the
            // first prefab.
            default:
                Tuktukprefab = TukTukprefabList[0];
                break;
        }


    }

    /// <summary>
    /// Instantiates the chosen prefab at the point for level.levelno, using that point's position
    /// and localRotation. Level 12 therefore spawns at TukTukPosList[12].
    /// </summary>
    void TuktukInititionPosition()
    {
        switch (level.levelno)
        {

            case 1:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[1].transform.position, TukTukPosList[1].transform.localRotation);
                break;
            case 2:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[2].transform.position, TukTukPosList[2].transform.localRotation);
                break;
            case 3:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[3].transform.position, TukTukPosList[3].transform.localRotation);
                break;
            case 4:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[4].transform.position, TukTukPosList[4].transform.localRotation);
                break;
            case 5:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[5].transform.position, TukTukPosList[5].transform.localRotation);
                break;
            case 6:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[6].transform.position, TukTukPosList[6].transform.localRotation);
                break;
            case 7:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[7].transform.position, TukTukPosList[7].transform.localRotation);
                break;

            case 8:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[8].transform.position, TukTukPosList[8].transform.localRotation);
                break;

            case 9:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[9].transform.position, TukTukPosList[9].transform.localRotation);
                break;

            case 10:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[10].transform.position, TukTukPosList[10].transform.localRotation);
                break;

            case 11:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[11].transform.position, TukTukPosList[11].transform.localRotation);
                break;
            case 12:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[12].transform.position, TukTukPosList[12].transform.localRotation);
                break;
            case 13:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[13].transform.position, TukTukPosList[13].transform.localRotation);
                break;
            case 14:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[14].transform.position, TukTukPosList[14].transform.localRotation);
                break;
            case 15:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[15].transform.position, TukTukPosList[15].transform.localRotation);
                break;
            case 16:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[16].transform.position, TukTukPosList[16].transform.localRotation);
                break;
            case 17:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[17].transform.position, TukTukPosList[17].transform.localRotation);
                break;
            case 18:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[18].transform.position, TukTukPosList[18].transform.localRotation);
                break;

            case 19:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[19].transform.position, TukTukPosList[19].transform.localRotation);
                break;
            case 20:
                Auto = Instantiate(Tuktukprefab, TukTukPosList[20].transform.position, TukTukPosList[20].transform.localRotation);
                break;
            // A levelno outside 1 to 20 spawns nothing, which leaves Auto null.
            default:
                break;
        }

    }
    // Update is called once per frame
    void Update()
    {



    }


}
