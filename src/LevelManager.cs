/*
 * Holds the serialized level table as a scene singleton: levels[i].subLevel[j] describes one
 * sub-level, and other scripts such as LevelCompleteOnEnable read and modify it through Instance.
 */
using UnityEngine;


public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    public Levels[] levels;
    void Awake()
    {
        // The first LevelManager to wake keeps Instance; any later copy destroys its whole
        // GameObject at once, so only one table is ever served.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
            DestroyImmediate(gameObject);
    }
    

    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    [System.Serializable]
    public class Levels
    {
        public SubLevels[] subLevel;

        [System.Serializable]
        public class SubLevels
        {
            public int targetType;
            public int countDown;
            public int goals;
            
            public string isCustomerOrTimer;
            /// <summary>
            /// Read and then cleared by LevelCompleteOnEnable when it grants the three-card reward.
            /// </summary>
            public bool haveCommentCard;
            public enum DifficultyLevel { Easy,Normal,Hard };
            public DifficultyLevel difficultyLevel;
            /// <summary>
            /// Numbering starts at 1, so Type1 casts to 1 and Type25 to 25.
            /// </summary>
            public enum TargetTypeEnum { Type1 = 1,Type2,Type3,Type4,Type5,Type6,Type7,Type8,Type9,Type10,
                                        Type11,Type12,Type13,Type14,Type15,Type16,Type17,Type18,Type19,Type20,
                                        Type21,Type22,Type23,Type24,Type25};
            public TargetTypeEnum targetTypeEnum;

            public enum TargetTypeProgressUpdateEnum { ProgressType1 = 1, ProgressType2, ProgressType3};
            public TargetTypeProgressUpdateEnum targetTypeProgressUpdateEnum;

            public enum TargetTypeContraintsEnum { Default, ConstraintTypeDontLoose, ConstraintTypeDontBurn,ConstraintTypeDontTrash};
            public TargetTypeContraintsEnum targetTypeContraintsEnum;

            public enum TargetTypeTimerEnum { Default, TimerType };
            public TargetTypeTimerEnum targetTypeTimerEnum;
        }
    }
}
