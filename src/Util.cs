/*
 * Sorting helpers for lists of player IDs, using ratings at the game's current date. The two List
 * versions keep only existing players in the sort, bubble-sort them by rating, break ties by
 * surname in alphabetical order, and then append the IDs of missing players in their input order.
 * The array version sorts the ratings themselves.
 */
using System.Collections.Generic;
using System;

public static class Util
{

	/// <summary>
	/// The returned array holds ratings, not IDs, sorted ascending. An ID whose player does not
	/// exist contributes a 0.
	/// </summary>
	public static int[] SortArrayAscending( int[] arrayOfIDs )
	{
		int[] ordered = new int[arrayOfIDs.Length];
		
		for( int i = 0; i < arrayOfIDs.Length; i++ )
		{
			if( PlayerData.PlayerExists( arrayOfIDs[i] ))
			{
				ordered[i] = Player.GetRating( arrayOfIDs[i], Game.instance.CurrentDate );
			}
		}
		
		int temp = 0;
		bool didSwap;
		// Bubble sort: passes repeat until one full pass makes no swap. An empty or single-element
		// array finishes after one pass.
		do
		{
			didSwap = false;
			
			for (int j = 0; j < ordered.Length - 1; j++)
			{
				if (ordered[j] > ordered[j + 1])
				{	
					temp = ordered[j + 1];
					ordered[j + 1] = ordered[j];
					ordered[j] = temp;
					didSwap = true;
				}
				
				if( ordered[j] == ordered[j + 1] )
				{
					temp = String.Compare( PlayerData.GetSurname( ordered[j] ), PlayerData.GetSurname( ordered[j + 1] ) );
					
					if (temp == 1)
					{
						
						temp = ordered[j + 1];
						ordered[j + 1] = ordered[j];
						ordered[j] = temp;
						didSwap = true;
					}
				}
			}
		}
		while( didSwap );
		
		return ordered;
	}


	/// <summary>
	/// Example: IDs 5 (rating 70, Smith), 8 (80, Adams) and 9 (70, Brown) give sortNames Adams,
	/// Brown, Smith and order [2, 0, 1], so the result is 8, 9, 5, followed by any IDs of missing
	/// players.
	/// </summary>
	public static List<int> SortListDescending(List<int> listOfIDs )
	{
		
		List<int> orderedByID = new List<int>();
		List<int> orderedByRating = new List<int>();
		List<int> noneExistantIDs = new List<int>();
		List<string> names = new List<string>();
		List<string> sortNames = new List<string>();
		List<int> order = new List<int>();
	
		int count = listOfIDs.Count;
		
		for( int i = 0; i < count; i++ )
		{
			if( PlayerData.PlayerExists( listOfIDs[i] ))
			{
				// The three lists ratings, IDs and names are filled in step, so one index refers
				// to the same player in each. The swaps below keep order aligned with them.
				orderedByRating.Add( (int)Player.GetRatingQuick( listOfIDs[i], Game.instance.CurrentDate ));
				orderedByID.Add( listOfIDs[i] );
				names.Add( PlayerData.GetSurname( listOfIDs[i] ));
				sortNames.Add( names[names.Count - 1] );
			}
			else
			{
				noneExistantIDs.Add(listOfIDs[i]);
			}
		}

		sortNames.Sort();

		// Each player's tie-break key is the alphabetical position of their surname. Players with
		// the same surname get the same position, from IndexOf's first match.
		for( int w = 0; w < names.Count; w++ )
		{
			order.Add( sortNames.IndexOf( names[w] ) );
		}

		int temp1 = 0;
		int temp = 0;
		int tempO = 0;
		bool didSwapO;
		
		do
		{
			didSwapO = false;
			
			for (int i = 0; i < orderedByRating.Count - 1; i++)
			{
				if (orderedByRating[i] < orderedByRating[i + 1])
				{	
					temp = orderedByRating[i + 1];
					orderedByRating[i + 1] = orderedByRating[i];
					orderedByRating[i] = temp;
					
					
					temp1 = orderedByID[i + 1];
					orderedByID[i + 1] = orderedByID[i];
					orderedByID[i] = temp1;

					tempO = order[i + 1];
					order[i + 1] = order[i];
					order[i] = tempO;
				 
					didSwapO = true;
				}
				// For equal ratings, the player with the earlier surname is moved forward.
				if( orderedByRating[i] == orderedByRating[i + 1] && order[i] > order[i + 1]  )
				{
					temp = orderedByRating[i + 1];
					orderedByRating[i + 1] = orderedByRating[i];
					orderedByRating[i] = temp;
					
					
					temp1 = orderedByID[i + 1];
					orderedByID[i + 1] = orderedByID[i];
					orderedByID[i] = temp1;
					
					tempO = order[i + 1];
					order[i + 1] = order[i];
					order[i] = tempO;
					
					didSwapO = true;
					
				}
			}
		}
		while( didSwapO );
		
		// IDs of players that do not exist are not rated, so they always come last, in the same
		// order as the input.
		for (int i = 0; i < noneExistantIDs.Count; i++)
		{
			orderedByID.Add( noneExistantIDs[i] );
		}
		return orderedByID;
	}

	/// <summary>
	/// This is the same as SortListDescending except that the lowest rating comes first. Ties are
	/// still broken alphabetically by surname, and IDs of missing players are still appended last.
	/// </summary>
	public static List<int> SortListAscending(List<int> listOfIDs )
	{
		
		List<int> orderedByID = new List<int>();
		List<int> orderedByRating = new List<int>();
		List<int> noneExistantIDs = new List<int>();
		List<string> names = new List<string>();
		List<string> sortNames = new List<string>();
		List<int> order = new List<int>();
		
		int count = listOfIDs.Count;
		
		for( int i = 0; i < count; i++ )
		{
			if( PlayerData.PlayerExists( listOfIDs[i] )){
				orderedByRating.Add( (int)Player.GetRatingQuick( listOfIDs[i], Game.instance.CurrentDate ));
				orderedByID.Add( listOfIDs[i] );
				names.Add( PlayerData.GetSurname( listOfIDs[i] ));
				sortNames.Add( names[names.Count - 1] );
			}else{
				noneExistantIDs.Add(listOfIDs[i]);
			}
		}
		
		sortNames.Sort();
		
		for( int w = 0; w < names.Count; w++ )
		{
			order.Add( sortNames.IndexOf( names[w] ) );
		}
		
		int temp1 = 0;
		int temp = 0;
		int tempO = 0;
		bool didSwapO;
		
		do
		{
			didSwapO = false;
			
			for (int i = 0; i < orderedByRating.Count - 1; i++)
			{
				// The ascending comparison is the only difference from the descending loop.
				if (orderedByRating[i] > orderedByRating[i + 1])
				{	
					temp = orderedByRating[i + 1];
					orderedByRating[i + 1] = orderedByRating[i];
					orderedByRating[i] = temp;
					
					
					temp1 = orderedByID[i + 1];
					orderedByID[i + 1] = orderedByID[i];
					orderedByID[i] = temp1;
					
					tempO = order[i + 1];
					order[i + 1] = order[i];
					order[i] = tempO;
					
					didSwapO = true;
				}
				if( orderedByRating[i] == orderedByRating[i + 1] && order[i] > order[i + 1]  )
				{
					temp = orderedByRating[i + 1];
					orderedByRating[i + 1] = orderedByRating[i];
					orderedByRating[i] = temp;
					
					
					temp1 = orderedByID[i + 1];
					orderedByID[i + 1] = orderedByID[i];
					orderedByID[i] = temp1;
					
					tempO = order[i + 1];
					order[i + 1] = order[i];
					order[i] = tempO;
					
					didSwapO = true;
					
				}
			}
		}
		while( didSwapO );
		for (int i = 0; i < noneExistantIDs.Count; i++)
		{
			orderedByID.Add( noneExistantIDs[i] );
		}
		return orderedByID;
	}
}
