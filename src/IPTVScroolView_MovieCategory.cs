/*
 * Rebuilds a list of category rows for one channel type each time its object becomes active. Old
 * rows are destroyed, and each category of the current account's lists gets a row with its name
 * and entry count. Movie and series rows open the movie list for their category; live rows get no
 * click.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace frame8.ScrollRectItemsAdapter
{
    /// <summary>
    /// The category list of one type of channels, filled again each time its object is shown.
    /// </summary>
    public class IPTVScroolView_MovieCategory : MonoBehaviour
    {
        [SerializeField] private TypeOfChannels typeOfChannels;
        [SerializeField] private Categorys categoryPrefab;

        private void OnEnable()
        {
            // CurrentUserChannels must be set by the time this list is activated.
            ServerAPIDATA channels = GameController.Instance.CurrentUserChannels;
            List<Categories> categories = typeOfChannels == TypeOfChannels.Live ? channels.LiveCategories
                : typeOfChannels == TypeOfChannels.Movie ? channels.MovieCategories : channels.SeriesCategories;
            IEnumerable<AvailableChannel> entries = typeOfChannels == TypeOfChannels.Live ? channels.LiveChannels
                : typeOfChannels == TypeOfChannels.Movie ? channels.Movies : channels.Series;

            // Destroy takes effect at the end of the frame, so the old rows sit beside the new
            // ones until then.
            foreach (Transform row in transform)
                Destroy(row.gameObject);
            foreach (Categories category in categories)
            {
                Categorys row = Instantiate(categoryPrefab, transform);
                // The count is the number of entries sharing the category's id; a category with 12
                // matching movies shows "12".
                row.Init(category.category_name, entries.Count(e => e.category_id == category.category_id).ToString(), category, typeOfChannels.ToString());
                if (typeOfChannels != TypeOfChannels.Live)
                    row.GetComponent<Button>().onClick.AddListener(() => GameController.Instance.OpenMovieListPanel(category, this, typeOfChannels));
            }
        }
    }
}
