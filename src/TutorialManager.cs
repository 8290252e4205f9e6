/*
 * Shows a tutorial panel as a series of pages, one active at a time, keeping pageNumber between 0
 * and maxPages-1 and showing a label such as "1 / 4". maxPages must not exceed the length of the
 * page array.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{

	public GameObject thisPanel;	
	public int pageNumber;
	public int maxPages;
	public GameObject[] page;
	public Text pagination;
	
	public void nextPage()
	{
				
		// On the last page this does nothing, as prevPage does on the first.
		if(pageNumber<(maxPages-1)){
			page[pageNumber].SetActive(false);
			pageNumber=pageNumber+1;
			refreshPage();
		}
		
		
	}
	
	public void prevPage()
	{
		if(pageNumber>0){
			page[pageNumber].SetActive(false);
			pageNumber=pageNumber-1;
			refreshPage();
		}
	}
	
	public void refreshPage()
	{
			page[pageNumber].SetActive(true);
			pagination.text = (pageNumber+1) + " / " + maxPages;
	}
	
	public void showTutorialPanel()
	{
			// Hides every page first, so only page 0 is visible after opening, whatever was left
			// active before.
			for(int i=0;i<maxPages;i++){
				page[i].SetActive(false);
			}
	
		
		thisPanel.SetActive(true);
	
		pageNumber = 0;
		refreshPage();
	
	}
	
	public void hideTutorialpanel()
	{
		thisPanel.SetActive(false);
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}

}
