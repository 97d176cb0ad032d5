/*
 * Shows a category's name and a second text in a list entry. Depending on the type tag, it wires
 * the entry's button so that a click stores the category as GameController's current category. For
 * live entries the click also opens that category's channel list.
 */
using UnityEngine;
using UnityEngine.UI;

public class Categorys : MonoBehaviour
{
    [SerializeField] private Text categoryNameTxt;
    [SerializeField] private Text categoryChannelNumberTxt;
    private Categories mCategories;
    public void Init(string categoryName, string categoryChannelNumber, Categories mCategories, string Type = null)
    {
        this.mCategories = mCategories;
        categoryNameTxt.text = categoryName;
        categoryChannelNumberTxt.text = categoryChannelNumber;

        // Any other Type, including the null default, adds no listener. Listeners are added
        // without removing old ones, so calling Init twice stacks handlers.
        if (Type == "Live")
        {
            GetComponent<Button>().onClick.AddListener(SetCategoryChannel);
        }
        else if (Type == "Movie")
        {
            GetComponent<Button>().onClick.AddListener(SetMovieChannel);
        }
    }

    private void SetCategoryChannel()
    {
        GameController.Instance.CurrentCategories = mCategories;
        GameController.Instance.OpenChannelListPanel(mCategories);
    }

    private void SetMovieChannel()
    {
        GameController.Instance.CurrentCategories = mCategories;
    }
}
