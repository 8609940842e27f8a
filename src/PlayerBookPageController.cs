/*
 * Builds the character book page. Start sorts character ids from PlayerDataProvider into four star
 * tiers, 5 down to 2. The show handler rebuilds a book container with one card per id and marks
 * the characters the player does not have. SortBooks lays the cards out on a four-column grid
 * inside each tier group and stacks the groups vertically, pushing each group down by the extra
 * lines of the group above it. The hide handler destroys the container.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBookPageController : MonoBehaviour
{
    /// <summary>
    /// Local position of the first card in a group; columns step right by cardSpaceX and lines step
    /// down by cardSpaceY.
    /// </summary>
    private Vector3 cardInitialPosition = new Vector3(-200, -70, 0);
    private const float lineTopY = 290;
    private const float lineSpaceY = 240;
    private const int lineNumber = 4;
    private const float cardSpaceY = 170;
    private const float cardSpaceX = 136;

    /// <summary>
    /// Id lists per topStart value; characters whose topStart is not "2" to "5" are left out of the
    /// book.
    /// </summary>
    private IList<int> star5;
    private IList<int> star4;
    private IList<int> star3;
    private IList<int> star2;
    /// <summary>
    /// Tier lists in display order, so characterIdList[i] matches tier group i under the container.
    /// </summary>
    private IList<IList<int>> characterIdList;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.PLAYER_BOOK_PAGE.ToString());
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.PLAYER_BOOK_PAGE.ToString());

        IList<CharacterData> characterDataList = PlayerDataProvider.list;

        star5 = new List<int>();
        star4 = new List<int>();
        star3 = new List<int>();
        star2 = new List<int>();
        for (int i = 0; i < characterDataList.Count; i++)
        {
            if (characterDataList[i].topStart == "5")
            {
                // Ids are parsed with int.Parse, so each id must be a numeric string or Start
                // throws.
                star5.Add(int.Parse(characterDataList[i].id));
            }else if (characterDataList[i].topStart == "4")
            {
                star4.Add(int.Parse(characterDataList[i].id));
            }
            else if (characterDataList[i].topStart == "3")
            {
                star3.Add(int.Parse(characterDataList[i].id));
            }
            else if (characterDataList[i].topStart == "2")
            {
                star2.Add(int.Parse(characterDataList[i].id));
            }
        }

        characterIdList = new List<IList<int>>();
        characterIdList.Add(star5);
        characterIdList.Add(star4);
        characterIdList.Add(star3);
        characterIdList.Add(star2);
    }

    public void UiNavigationShowPLAYER_BOOK_PAGE()
    {
        // Destroy takes effect only at the end of the frame, so the children are also detached;
        // otherwise GetChild(0) in SortBooks could still return the old container.
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject g = transform.GetChild(i).gameObject;
                GameObject.Destroy(g);
            }
            transform.DetachChildren();
        }

        
        //打开卡片图鉴，则卡片图鉴的任务+1
        ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_LOOK_ROLE_MAP);
        // The new container becomes child 0, which SortBooks and the hide handler rely on.
        GameObject bookContainer = Instantiate(Resources.Load("PagePrefab/PlayerBookPageContainer")) as GameObject;

        bookContainer.transform.parent = this.transform;
        bookContainer.transform.localScale = Vector3.one;
        bookContainer.transform.localPosition = Vector3.zero;
        // The four tier groups are the children of this object, in the same order as
        // characterIdList.
        GameObject general = bookContainer.transform.GetChild(0).GetChild(0).gameObject;

        IList<Card> cardList = ServiceFactory.SharedFactory.GetCardService().GetAllCards();

        for (int i = 0; i < star5.Count; i ++ )
        {
            GameObject b = Instantiate(Resources.Load("UI/Player/PlayerCardBook")) as GameObject;
            b.transform.parent = general.transform.GetChild(0);
            b.transform.localScale = Vector3.one;
            b.transform.localPosition = Vector3.zero;
            bool isInList = ServiceFactory.SharedFactory.GetCardService().IsHaveTheCard(star5[i]);
            // Child 2 of a card is shown when the player does not have that character.
            if (!isInList)
            {
                b.transform.GetChild(2).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < star4.Count; i++)
        {
            GameObject c = Instantiate(Resources.Load("UI/Player/PlayerCardBook")) as GameObject;
            c.transform.parent = general.transform.GetChild(1);
            c.transform.localScale = Vector3.one;
            c.transform.localPosition = Vector3.zero;
            bool isInList = ServiceFactory.SharedFactory.GetCardService().IsHaveTheCard(star4[i]);
            if (!isInList)
            {
                c.transform.GetChild(2).gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < star3.Count; i++)
        {
            GameObject c = Instantiate(Resources.Load("UI/Player/PlayerCardBook")) as GameObject;
            c.transform.parent = general.transform.GetChild(2);
            c.transform.localScale = Vector3.one;
            c.transform.localPosition = Vector3.zero;
            bool isInList = ServiceFactory.SharedFactory.GetCardService().IsHaveTheCard(star3[i]);
            if (!isInList)
            {
                c.transform.GetChild(2).gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < star2.Count; i++)
        {
            GameObject c = Instantiate(Resources.Load("UI/Player/PlayerCardBook")) as GameObject;
            c.transform.parent = general.transform.GetChild(3);
            c.transform.localScale = Vector3.one;
            c.transform.localPosition = Vector3.zero;
            bool isInList = ServiceFactory.SharedFactory.GetCardService().IsHaveTheCard(star2[i]);
            if (!isInList)
            {
                c.transform.GetChild(2).gameObject.SetActive(true);
            }
        }

        // Runs after all cards are added, so the child counts are final.
        SortBooks();
    }

    public void UiNavigationHidePLAYER_BOOK_PAGE()
    {
        GameObject.Destroy(transform.GetChild(0).gameObject);
    }

    private void SortBooks()
    {
        Transform row = transform.GetChild(0).GetChild(0).GetChild(0);
        for (int i = 0; i < row.childCount; i++)
        {
            for (int j = 1; j < row.GetChild(i).childCount; j++)
            {
                int tmpLine = (j - 1) / 4;
                int tmpIndex = (j - 1) % 4;
                row.GetChild(i).GetChild(j).localPosition 
                    = new Vector3(cardInitialPosition.x + cardSpaceX * tmpIndex
                        , cardInitialPosition.y - cardSpaceY * tmpLine, -1);
                row.GetChild(i).GetChild(j).GetComponent<CardBookSelfControl>().RefreshBookData(characterIdList[i][j - 1]);
            }

            // The first group sits at lineTopY, and each later group starts lineSpaceY below the
            // one before.
            if (i == 0)
            {
                row.GetChild(i).localPosition = new Vector3(0, lineTopY, 0);
                Debug.Log("1=" + row.GetChild(i).localPosition);
            }
            else
            {
                row.GetChild(i).localPosition = new Vector3(0, row.GetChild(i - 1).localPosition.y - lineSpaceY, 0); 
                Debug.Log("2=" + row.GetChild(i).localPosition);
            }


            // (childCount - 2) / 4 is the number of card lines beyond the first in the previous
            // group. For example, 9 cards give childCount 10 and 2 extra lines, moving this group
            // down a further 340, while 4 cards give 0 and no shift.
            if (i > 0 && ((row.GetChild(i - 1).childCount - 2) / 4) > 0)
            {
                row.GetChild(i).localPosition = new Vector3(0, row.GetChild(i).localPosition.y - (row.GetChild(i - 1).childCount - 2) / 4 * cardSpaceY, 0);
                Debug.Log("3=" + row.GetChild(i).localPosition);
            }
        }
    }
}
