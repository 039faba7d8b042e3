/*
 * Holds one shared set of player choices (grade, topic, mini-game) in a single lazily created
 * instance.
 */
using UnityEngine;

public class CategoryManager
{
    private static CategoryManager instance;
    public enum eClass
    {
        eClass_all,
        eClass_std1,
        eClass_std2,
        eClass_std3,
        eClass_std4,
        eClass_std5
    }
    public enum eCategory
    {
        eCat_Addition,
        eCat_Substraction,
        eCat_Multiplication,
        eCat_Division,
        eCat_Fraction
    }
    
    public eClass selectedClass;
    public eCategory selectedCategory;
    public int currentGame;

    public enum eAdditionGames
    {
        eAddition_ArrowGame,
        /// <summary>
        /// Max equals the number of games listed before it, so addition has one game (ArrowGame =
        /// 0, Max = 1).
        /// </summary>
        eAddition_Max
    }
    public enum eSubstractionGames
    {
        /// <summary>
        /// Max alone equals 0, so subtraction has no games.
        /// </summary>
        eSubstraction_Max
    }
    public enum eMultiplicationGames
    {
        eMultiplication_Max
    }

    private CategoryManager() { }
    public static CategoryManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access; later calls return this same object.
                instance = new CategoryManager();
            }
            return instance;
        }
    }

    private string[] categoryNames = new string[] { "Addition", "Substraction", "Multiplication", "Division", "Fraction" };

    public string GetCategoryName(int catID)
    {
        return categoryNames[catID];
    }
}
