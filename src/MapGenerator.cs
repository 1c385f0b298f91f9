/*
 * Places the level prefab for a level number and themes the scene from one shared colour index.
 * Start and ReselectLevel take "LastLevel" modulo the obstacle palette size and write that entry
 * of each palette into the materials, box sprites and camera, then set the next-level labels black
 * or white. Because these are material assets, each colour change reaches every object using them.
 * Every palette array must be at least as long as ObstaclesColors, since they share the index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapGenerator : MonoBehaviour
{

    [SerializeField] private float BlockSpacing = 20f;
    [SerializeField] private GameObject StageEmpty;
    [SerializeField] private StageObjects[] FirstStage;
    [SerializeField] private StageObjects[] Stages;

    [SerializeField] private GameObject[] Levels;

    [SerializeField] Material ObstaclesMaterial;
    [SerializeField] Material ObstaclesMaterial2;
    [SerializeField] Material ObstaclesMaterial3;
    [SerializeField] Material WallMaterial;
    [SerializeField] Material BoxMaterial;
    [SerializeField] Material UnderLevelText;

    [SerializeField] Material EndPointMaterial;

    [SerializeField] private Color[] ObstaclesColors;
    [SerializeField] private Color[] WallsColors;
    [SerializeField] private Color[] BoxsColors;
    [SerializeField] private Color[] UnderLevelTextColors;

    [SerializeField] private Color[] ObstaclesColors2;
    [SerializeField] private Color[] ObstaclesColors3;

    /// <summary>
    /// Each GenerateEmpty call moves this up by BlockSpacing before placing, so with the defaults
    /// the first empty stage lands at y = -10 and the next at 10.
    /// </summary>
    float GeneratePos = -30f;
    int FirstStageSelect;

    int GenerateNumber;

    private GameObject LastLevel;
    private GameObject Cam;

    [SerializeField] private Text NextText;
    [SerializeField] private Text NextText2;
    [SerializeField] private Image NextLine;
    [SerializeField] private Text NextTextFinish;
    [SerializeField] private Text NextText2Finish;
    [SerializeField] private Image NextLineFinish;

    [SerializeField] SpriteRenderer Box1;
    [SerializeField] SpriteRenderer Box2;

    [SerializeField] private Color WallColor;

    void Start()
    {
        Cam = GameObject.FindWithTag("Cam");

        // With 7 obstacle colours, level 10 uses index 3 and level 7 wraps to index 0.
        int FirstColorNumber = PlayerPrefs.GetInt("LastLevel") % ObstaclesColors.Length;

        ObstaclesMaterial.color = ObstaclesColors[FirstColorNumber];
        ObstaclesMaterial2.color = ObstaclesColors2[FirstColorNumber];
        ObstaclesMaterial3.color = ObstaclesColors3[FirstColorNumber];
        WallMaterial.color = WallsColors[FirstColorNumber];
        EndPointMaterial.color = WallsColors[FirstColorNumber];
        Box1.color = BoxsColors[FirstColorNumber];
        Box2.color = BoxsColors[FirstColorNumber];
        UnderLevelText.color = UnderLevelTextColors[FirstColorNumber];
        Cam.SendMessage("SetColor", FirstColorNumber);

        WallColor = WallsColors[FirstColorNumber];

        // Levels 4, 11, 18 and every seventh level after get black labels; levels 0 to 3 give a
        // negative nonzero remainder and stay white.
        if ((PlayerPrefs.GetInt("LastLevel") - 4) % 7 == 0)
        {
            NextText.color = Color.black;
            NextText2.color = Color.black;
            NextLine.color = Color.black;
            NextTextFinish.color = Color.black;
            NextText2Finish.color = Color.black;
            NextLineFinish.color = Color.black;
        }
        else
        {
            NextText.color = Color.white;
            NextText2.color = Color.white;
            NextLine.color = Color.white;
            NextTextFinish.color = Color.white;
            NextText2Finish.color = Color.white;
            NextLineFinish.color = Color.white;
        }
    }

    void GenerateEmpty()
    {
        GeneratePos += BlockSpacing;

        Instantiate(StageEmpty, new Vector3(0f, GeneratePos, 0f), Quaternion.identity);
    }

    
    public void GenerateChallenge(int LevelNumber)
    {

        // A destroyed or unassigned Unity object tests false here, so the first call only
        // instantiates.
        if (LastLevel)
        {
            Destroy(LastLevel);
        }

        // Levels is indexed by the level number directly, so it needs an entry for every level
        // that can be saved; the instance is placed at y = 43.
        LastLevel = Instantiate(Levels[LevelNumber], new Vector3(0f, 43f, 0f), Quaternion.identity) as GameObject;
        
    }

    public void ReselectLevel(int num)
    {

        // The index comes from the saved level, not from num, so callers save the level first.
        int ColorNumber = PlayerPrefs.GetInt("LastLevel") % ObstaclesColors.Length;
        ObstaclesMaterial.color = ObstaclesColors[ColorNumber];
        ObstaclesMaterial2.color = ObstaclesColors2[ColorNumber];
        ObstaclesMaterial3.color = ObstaclesColors3[ColorNumber];
        WallMaterial.color = WallsColors[ColorNumber];
        EndPointMaterial.color = WallsColors[ColorNumber];
        Box1.color = BoxsColors[ColorNumber];
        Box2.color = BoxsColors[ColorNumber];
        UnderLevelText.color = UnderLevelTextColors[ColorNumber];
        Cam.SendMessage("SetColor", ColorNumber);

        GenerateChallenge(num);

        WallColor = WallsColors[ColorNumber];

        // Only the first three labels are set here; the Finish labels keep the colours given in
        // Start.
        if ((PlayerPrefs.GetInt("LastLevel") - 4) % 7 == 0)
        {
            NextText.color = Color.black;
            NextText2.color = Color.black;
            NextLine.color = Color.black;
        }
        else
        {
            NextText.color = Color.white;
            NextText2.color = Color.white;
            NextLine.color = Color.white;
        }

    }

    /// <summary>
    /// Overrides three materials with one colour until Start or ReselectLevel applies the palette
    /// again.
    /// </summary>
    public void WallColorChange(Color col)
    {
        ObstaclesMaterial.color = col;
        WallMaterial.color = col;
        EndPointMaterial.color = col;
    }

    public void BackColorChange(Color col)
    {
        Cam.SendMessage("ColorChange", col);
    }

    [System.Serializable]
    class StageObjects
    {
        private string StageName = string.Empty;
        private GameObject[] StagePrefabs;
    }
}
