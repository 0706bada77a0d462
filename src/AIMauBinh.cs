/*
 * Picks how a computer player splits its cards into hands. It finds the strongest five-card hand
 * among all the cards, then the strongest five among the rest, and puts each chosen group at the
 * front of the array it returns. GetMaxLimbCards tries hand categories from straight flush down to
 * high card and takes the first that matches. Each GetType method returns the full input with its
 * chosen cards first, built by Arrange as fresh card objects. The sorting helpers reorder in place
 * by swapping IdCard values between card objects, so callers see their own arrays change.
 * RulesMauBinh.CheckErr decides whether an arrangement is searched again.
 */
using UnityEngine;
using System.Collections.Generic;
public class AIMauBinh  {
	/// <summary>
	/// Returns the cards as the best five, then the best five of the rest, then whatever is left;
	/// with 13 cards that is 5 + 5 + 3. While CheckErr reports the result, the second group is
	/// moved to the front and the best five are searched again among the cards not in it.
	/// </summary>
	public static CardMauBinh[] ComputerPlayerGame(CardMauBinh[] _cards)
	{

		// Holds every card with the strongest five first. This is a new array, but _cards itself
		// has been re-sorted in place by this call.
		CardMauBinh[] _arrRedundant=GetMaxLimbCards(_cards);

		CardMauBinh[] _arrLimb =GetLimbs(_arrRedundant);

		// With 13 cards this takes the eight after the first five and reorders them so their best
		// five come first, with the three left over trailing.
		CardMauBinh[] _arrRedundantLimb=GetMaxLimbCards(GetRedundantLimbs(_arrRedundant));

		CardMauBinh[] _cardEnd=ConnectCard(_arrLimb,_arrRedundantLimb);

		// Each retry builds the first group from the previous second group, so the loop ends only
		// when CheckErr returns false.
		while(RulesMauBinh.CheckErr(_cardEnd))
		{
			_arrLimb=GetLimbs(_arrRedundantLimb);
			// SubCardInList matches by IdCard, so it still finds the chosen cards even though
			// Arrange made them as copies.
			_arrRedundantLimb=GetMaxLimbCards(SubCardInList(_cards,_arrLimb));
			
			_cardEnd=ConnectCard(_arrLimb,_arrRedundantLimb);
		}
		// Builds the same array as _cardEnd once more.
		return  ConnectCard(_arrLimb,_arrRedundantLimb);
	}
	/// <summary>
	/// Copies the first five entries; the input must hold at least five.
	/// </summary>
	static CardMauBinh[] GetLimbs(CardMauBinh[] _cards)
	{
		CardMauBinh[] _arrLimb=new CardMauBinh[5];
		for(int i=0;i<5;i++)
		{
			_arrLimb[i]=_cards[i];
		}

		return _arrLimb;
	}

	/// <summary>
	/// Returns everything after the first five, in order; five or fewer input cards give an empty
	/// array.
	/// </summary>
	static CardMauBinh[] GetRedundantLimbs(CardMauBinh[] _cards)
	{
		CardMauBinh[] _arrLimb=new CardMauBinh[_cards.Length-5];
		for(int i=0;i<_cards.Length-5;i++)
		{
			_arrLimb[i]=_cards[i+5];
		}
		return _arrLimb;
	}
	/// <summary>
	/// Same as GetRedundantLimbs, but with a chosen count instead of five.
	/// </summary>
	static CardMauBinh[] GetRedundant(CardMauBinh[] _cards,int size)
	{
		CardMauBinh[] _arrLimb=new CardMauBinh[_cards.Length-size];
		for(int i=0;i<_cards.Length-size;i++)
		{
			_arrLimb[i]=_cards[i+size];
		}
		return _arrLimb;
	}
	/// <summary>
	/// Checks hand categories from strongest to weakest and returns the first one that exists,
	/// arranged with its cards first.
	/// </summary>
	static CardMauBinh[]GetMaxLimbCards(CardMauBinh[] _cards){
		// _arrCards is the same array as _cards, so this sort also orders _cards. The helpers that
		// do not sort, SearchThreeKind and SearchTwoPair, therefore get cards already grouped by
		// rank.
		CardMauBinh[] _arrCards=_cards;
		_arrCards=ArrangeCard(_arrCards);

		if(GetTypeStraightFlush(_cards)!=null)
		{ 
			return GetTypeStraightFlush(_arrCards);
		}
		else  if(SearchFourKind(_cards).Count>0)
		{
			return GetTypeFoureKind(_cards);
		}
		
		else if(getTypeFullHouse(_cards)!=null)
		{ 
			return getTypeFullHouse(_arrCards);
		}
		else if(GettypeFlush(_cards)!=null)
		{ 
			return GettypeFlush(_arrCards);
		}
		else if(GetTypeStraight(_cards)!=null)
		{ 
			return GetTypeStraight(_arrCards);
		}
		else if(GetTypeThreeKind(_cards)!=null)
		{ 
			return GetTypeThreeKind(_cards);
		}
		else if(GetTypeTwoPairs(_cards)!=null)
		{
			return GetTypeTwoPairs(_cards);
		}
		else if(GetTypePair(_cards)!=null)
		{
			return GetTypePair(_cards);
		}
		else
		{
			return GetTypeHightCard(_cards);

		}
	 
	}
	/// <summary>
	/// Returns the full cards with the first straight flush found placed first, or null when there
	/// is none.
	/// </summary>
	static CardMauBinh[] GetTypeStraightFlush(CardMauBinh[] _cards)
	{
		CardMauBinh[] _arrFlusht=new CardMauBinh[13];
	 
		List<CardMauBinh[]> _lstStraightFlush=SearchStraightFlush(_cards);
		if(_lstStraightFlush.Count!=0)
		{
			return  Arrange(_cards, _lstStraightFlush[0]);
		} 
		return null;
	 
	}
	/// <summary>
	/// For each suit holding five or more cards, tests every window of five neighbouring cards in
	/// sorted order with RulesMauBinh.CheckRoyalFlush. If the suit has more than five, it also
	/// tests the first card joined with the last four; sorting puts a rank 0 card first when the
	/// suit has one.
	/// </summary>
	static List<CardMauBinh[]> SearchStraightFlush(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstStraightFlush=new List<CardMauBinh[]>();

		List<List<CardMauBinh>> _lstFlushtSuite=SearchFlush(_cards);

		for(int i=0;i<_lstFlushtSuite.Count;i++)
		{
			List<CardMauBinh> _lstCards=ArrangeCard(_lstFlushtSuite[i]);
			// With five cards Count-4 is 1, so one window is tested; with seven cards, three
			// windows are tested.
			for(int j = 0; j < _lstCards.Count-4; j++)
			{
				CardMauBinh[] _temp = new CardMauBinh[5];
				for(int k = 0; k < 5; k++)
				{
					_temp[k] = _lstCards[k+j];
				}
				if(RulesMauBinh.CheckRoyalFlush(_temp))
				{
					_lstStraightFlush.Add(_temp);
				}
			}
			if(_lstCards.Count>5)
			{
				CardMauBinh[] _temp=new CardMauBinh[5];
				_temp[0]=_lstCards[0];
				for(int j=0;j<4;j++)
				{
					_temp[j+1]=_lstCards[_lstCards.Count-1-j];
				}
				if(RulesMauBinh.CheckRoyalFlush(_temp))
				{
					_lstStraightFlush.Add(_temp);
				}
			} 
		}
		return _lstStraightFlush;
	}
	
	/// <summary>
	/// Returns the first four of a kind plus one kicker that SearchTrashOfFourKind picks from the
	/// other cards, with those five first, or null.
	/// </summary>
	static CardMauBinh[] GetTypeFoureKind(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstFourKind=SearchFourKind(_cards);
		if(_lstFourKind.Count>0)
		{
			CardMauBinh[] _arrFourKind=new CardMauBinh[5];

			_arrFourKind[0]=_lstFourKind[0][0];
			_arrFourKind[1]=_lstFourKind[0][1];
			_arrFourKind[2]=_lstFourKind[0][2];
			_arrFourKind[3]=_lstFourKind[0][3];
			_arrFourKind[4]=SearchTrashOfFourKind(SubCardInList(_cards,_lstFourKind[0]));


			return Arrange(_cards,_arrFourKind);
		}
		return null; 
	}
	/// <summary>
	/// Sorts _cards in place so equal ranks sit together; a match between positions i and i+3 then
	/// means four cards of one rank.
	/// </summary>
	static List<CardMauBinh[]> SearchFourKind(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstFourKind=new List<CardMauBinh[]>();
		_cards=ArrangeCard(_cards);

		for(int i=0;i<_cards.Length-3;i++)
		{
			if(_cards[i].NumberCard==_cards[i+3].NumberCard)
			{
				CardMauBinh[] _temp=new CardMauBinh[4];
				_temp[0]=_cards[i];
				_temp[1]=_cards[i+1];
				_temp[2]=_cards[i+2];
				_temp[3]=_cards[i+3];
				_lstFourKind.Add(_temp);
			}
		}
		return _lstFourKind;
	}

	/// <summary>
	/// Picks the kicker for four of a kind. With more than five cards it peels off the strongest
	/// hand, full house down to high card, and recurses on what is left. With five cards it returns
	/// the last card of their best arrangement, or null for a straight or flush. With fewer it
	/// takes the last card after any triple or pair is set first. Example: 13 cards minus the quad
	/// leave 9; five are peeled off and the kicker comes from the remaining four.
	/// </summary>
	static CardMauBinh SearchTrashOfFourKind(CardMauBinh[] _cards)
	{
		if(_cards.Length>5)
		{
			CardMauBinh[] _arrCards=_cards;
			_arrCards=ArrangeCard(_arrCards);
			// _cards and _arrCards are one array, so these checks see the sorted order.
			if(getTypeFullHouse(_cards)!=null)
			{ 
				_arrCards=getTypeFullHouse(_arrCards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
			else if(GettypeFlush(_cards)!=null)
			{
				_arrCards=GettypeFlush(_arrCards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
			else if(GetTypeStraight(_cards)!=null)
			{ 
				_arrCards=GetTypeStraight(_arrCards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
			else if(GetTypeThreeKind(_cards)!=null)
			{ 
				_arrCards=GetTypeThreeKind(_cards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
			else if(GetTypeTwoPairs(_cards)!=null)
			{
				_arrCards=GetTypeTwoPairs(_cards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
			else if(GetTypePair(_cards)!=null)
			{
				_arrCards=GetTypePair(_cards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
			else
			{
				_arrCards=GetTypeHightCard(_cards);
				return SearchTrashOfFourKind(GetRedundantLimbs(_arrCards));
			}
		}
		else if(_cards.Length==5)
		{
			if(GetTypeFoureKind(_cards)!=null)
			{
				CardMauBinh[] _arrFourKind=GetTypeFoureKind(_cards);
				return _arrFourKind[_arrFourKind.Length-1];
			}
			else if(GetTypeStraight(_cards)!=null||GettypeFlush(_cards)!=null)
			{
				return null;
			}
			else if(GetTypeThreeKind(_cards)!=null)
			{
				CardMauBinh[] _arrThreeKind=GetTypeThreeKind(_cards);
				return _arrThreeKind[_arrThreeKind.Length-1];
			}
			else if(GetTypeTwoPairs(_cards)!=null)
			{
				CardMauBinh[] _arrTwoPaid=GetTypeTwoPairs(_cards);
				return _arrTwoPaid[_arrTwoPaid.Length-1];
			}
			else if(GetTypePair(_cards)!=null)
			{
				CardMauBinh[] _pair=GetTypePair(_cards);
				return _pair[_pair.Length-1];
			}
			else
			{
				return _cards[_cards.Length-1];
			}
		}

		else
		{
			if(GetTypeThreeKind(_cards)!=null)
			{
				CardMauBinh[] _arrThreeKind=GetTypeThreeKind(_cards);
				return _arrThreeKind[_arrThreeKind.Length-1];
			}
			else if(GetTypePair(_cards)!=null)
			{
				CardMauBinh[] _pair=GetTypePair(_cards);
				return _pair[_pair.Length-1];
			}
			else
			{
				return _cards[_cards.Length-1];
			}
		}
	}

	/// <summary>
	/// Joins the first triple with the last exact pair from SearchTwoPair. RestCard puts those five
	/// first and adds only cards of other ranks, and Arrange then appends any left-out card of the
	/// same ranks at the end. The input must be grouped by rank.
	/// </summary>
	static CardMauBinh[] getTypeFullHouse(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstTwoPairs=SearchTwoPair(_cards);
		List<CardMauBinh[]> _lstThreeKind=SearchThreeKind(_cards);
		CardMauBinh[] _arrAb=new CardMauBinh[5];
		if(_lstTwoPairs.Count!=0&&_lstThreeKind.Count!=0)
		{ 
			
			_arrAb =RestCard(_lstThreeKind[0],_lstTwoPairs[_lstTwoPairs.Count-1] );

			return Arrange(_cards,_arrAb);
		}
		
		return null;
	}
	/// <summary>
	/// Reports each run of three equal neighbours without sorting, so the input must already be
	/// grouped by rank; four of a kind gives two overlapping triples.
	/// </summary>
	static List<CardMauBinh[]> SearchThreeKind(CardMauBinh[] _card)
	{
		List<CardMauBinh[]> _lstThreeKind=new List<CardMauBinh[]>();
		for(int i=0;i<_card.Length-2;i++)
		{
			if(_card[i].NumberCard==_card[i+2].NumberCard)
			{
				CardMauBinh[] _arrAb=new CardMauBinh[3];
				_arrAb[0]=_card[i];
				_arrAb[1]=_card[i+1];
				_arrAb[2]=_card[i+2];
				_lstThreeKind.Add(_arrAb);
			}
		}
		return _lstThreeKind;
	}

	/// <summary>
	/// Collects pairs whose two cards share a rank that neither neighbour has, so cards inside a
	/// triple or quad are not reported. The two ends of the array have one neighbour each and are
	/// handled separately. The input must be grouped by rank.
	/// </summary>
	static List<CardMauBinh[]> SearchTwoPair(CardMauBinh[] _card)
	{
		List<CardMauBinh[]> _listTwoPaid=new List<CardMauBinh[]>();
		for(int i=0;i<_card.Length-1;i++)
		{
			if(_card[i].NumberCard == _card[i+1].NumberCard)
			{
				if(i==0)
				{
					if(_card[i+2].NumberCard!=_card[i+1].number)
					{
						CardMauBinh[] _arrAb=new CardMauBinh[2];
						_arrAb[0]=_card[i];
						_arrAb[1]=_card[i+1];
						_listTwoPaid.Add(_arrAb);
					}
				}
				else if(i==_card.Length-2)
				{
					if(_card[i-1].NumberCard!=_card[i].NumberCard)
					{
						CardMauBinh[] _arrAb=new CardMauBinh[2];
						_arrAb[0]=_card[i];
						_arrAb[1]=_card[i+1];
						_listTwoPaid.Add(_arrAb);
					}
				}
				else
				{
					if(_card[i-1].NumberCard!=_card[i].NumberCard&&_card[i+2].NumberCard!=_card[i].NumberCard)
					{
						CardMauBinh[] _arrAb=new CardMauBinh[2];
						_arrAb[0]=_card[i];
						_arrAb[1]=_card[i+1];
						_listTwoPaid.Add(_arrAb);
					}
				}
			}
		}
		return _listTwoPaid;
	}
	
	/// <summary>
	/// Returns the five highest cards of the flush suit first, or null, and answers only when
	/// exactly one suit holds five or more cards. The suit list is already in sorted order, so its
	/// first five are the top of the suit; a suit of exactly five is used whole.
	/// </summary>
	static CardMauBinh[] GettypeFlush(CardMauBinh[] _cards)
	{
		CardMauBinh[] _arrFlusht=new CardMauBinh[13];
		List<List<CardMauBinh>> _lstSuite=SearchFlush(_cards);

		if(_lstSuite.Count>0)
		{
			if(_lstSuite.Count==1)
			{
				if(_lstSuite[0].Count==5)
				{
					return Arrange(_cards, ConvertArrCard(_lstSuite[0]));
				}
				else if(_lstSuite[0].Count>=10)
				{
					CardMauBinh[] x=new CardMauBinh[5];
					for(int i=0;i<5;i++)
					{
						x[i]=_lstSuite[0][i];
					}
					return Arrange(_cards,x);
				}
				else
				{

					while(_lstSuite[0].Count>5)
					{
						CardMauBinh[] x=new CardMauBinh[5];
						for(int i=0;i<5;i++)
						{
							x[i]=_lstSuite[0][i];
						}
						return Arrange(_cards,x);
					} 
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Sorts in place, then buckets the cards by SuiteCard 0 to 3, keeping their order. Only suits
	/// with at least five cards are returned, in suit order.
	/// </summary>
	static List<List<CardMauBinh>> SearchFlush(CardMauBinh[] _cards)
	{
		List<List<CardMauBinh>> _lstSuite=new List<List<CardMauBinh>>();

		List<CardMauBinh> _listSpate=new List<CardMauBinh>();
		List<CardMauBinh> _pape=new List<CardMauBinh>();
		List<CardMauBinh> _heart=new List<CardMauBinh>();
		List<CardMauBinh> _lstClub=new List<CardMauBinh>();

		_cards=ArrangeCard(_cards);
		for(int i=0;i<_cards.Length;i++)
		{
			if(_cards[i].SuiteCard==0)
			{
				_listSpate.Add(_cards[i]);
			}
			else if(_cards[i].SuiteCard==1)
			{
				_pape.Add(_cards[i]);
			}
			else if(_cards[i].SuiteCard==2)
			{
				_heart.Add(_cards[i]);
			} 
			else if(_cards[i].SuiteCard==3)
			{
				_lstClub.Add(_cards[i]);
			} 

		}
		if(_listSpate.Count>=5)
			_lstSuite.Add(_listSpate);
		if(_pape.Count>=5)
			_lstSuite.Add(_pape);
		if(_heart.Count>=5)
			_lstSuite.Add(_heart);
		if(_lstClub.Count>=5)
			_lstSuite.Add(_lstClub);

		return _lstSuite;
	}

	/// <summary>
	/// Takes the first run from SearchStraight, which can hold repeated ranks and more than five
	/// cards, and removes the repeats one pair at a time. Example: for ranks 12,11,10,9,8,7,7, at
	/// the sevens 12-7=5, so both sevens go and the new search returns 12 down to 8. For
	/// 9,8,7,7,6,5, neither side reaches 5, so one seven is dropped.
	/// </summary>
	static CardMauBinh[] GetTypeStraight(CardMauBinh[] _cards)
	{
		if(SearchStraight(_cards)!=null)
		{
		
			List<CardMauBinh> _lstStraight=ConvertArrCard(SearchStraight(_cards)[0]);


			for(int i=0;i<_lstStraight.Count-1;i++)
			{
				if(_lstStraight[i].NumberCard==_lstStraight[i+1].NumberCard)
				{
					// For repeated rank 0 cards where the run does not end in rank 0: if its
					// lowest rank is 8 or less (13 minus it at least 5), both copies go and the
					// rest is searched again; otherwise one copy is dropped.
					if(_lstStraight[i+1].NumberCard==0)
					{
						if(_lstStraight[_lstStraight.Count-1].NumberCard!=0)
						{
							if(13-_lstStraight[_lstStraight.Count-1].NumberCard>=5)
							{
								_lstStraight.RemoveAt(i+1);
								_lstStraight.RemoveAt(i);
								CardMauBinh[] _stempOpneA=ConvertArrCard(_lstStraight);
								_lstStraight=new List<CardMauBinh>();
								_lstStraight =ConvertArrCard(SearchStraight(_stempOpneA)[0]);
								i--;
							}
							else
							{
								_lstStraight.RemoveAt(i);
								// Steps back so the loop's i++ revisits the same position after
								// the removal.
								i--;
							}

						}
						else
						{
							// Here the run ends in rank 0, the low run SearchStraight builds after
							// rank 1. One copy is dropped when there are more runs or when the
							// run's first rank is below 5; otherwise both copies go and the rest
							// is searched again.
							if(SearchStraight(_cards).Count>1)
							{
								_lstStraight.RemoveAt(i);
								i--;
							}
							else
							{
								if(_lstStraight[0].NumberCard>=5)
								{
									_lstStraight.RemoveAt(i+1);
									_lstStraight.RemoveAt(i);
									CardMauBinh[] _stempOpneA=ConvertArrCard(_lstStraight);
									_lstStraight=new List<CardMauBinh>();
									_lstStraight =ConvertArrCard(SearchStraight(_stempOpneA)[0]);
									i--;
								}
								else
								{
									_lstStraight.RemoveAt(i);
									i--;
								}
							}

						}

					}
					else
					{
						// For any other repeated rank, both copies go when the run still spans
						// five ranks below or above it without that rank.
						if(_lstStraight[i].NumberCard-_lstStraight[_lstStraight.Count-1].NumberCard>=5||
							_lstStraight[0].NumberCard-_lstStraight[i].NumberCard>=5)
						{
							_lstStraight.RemoveAt(i+1);
							_lstStraight.RemoveAt(i);
							CardMauBinh[] _stemp=ConvertArrCard(_lstStraight);
							_lstStraight=new List<CardMauBinh>();
							// Searches copies: the run may hold its rank 0 cards last, and sorting the cards
							// themselves would move ids between the cards the run is made of. The new run
							// is checked from its start.
							_lstStraight =ConvertArrCard(SearchStraight(ConvertCard(_stemp))[0]);
							i=-1;
						}
						else
						{
							_lstStraight.RemoveAt(i);
							i--;
						}
					}
				}
			}

			return Arrange(_cards,ConvertArrCard(_lstStraight));
		}
		return null;
	}

	/// <summary>
	/// Sorts in place, rank 0 first, and cuts the cards into runs wherever a rank drops by more
	/// than one. A run is kept when its top and bottom ranks differ by at least 4, or when it
	/// starts at rank 0 and ends on a rank from 1 to 9. Returns null, not an empty list, when no
	/// run qualifies.
	/// </summary>
	static List<CardMauBinh[]> SearchStraight(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstStraights=new List<CardMauBinh[]>();
		_cards=ArrangeCard(_cards);
		int _start=0;
		for(int i=1;i<_cards.Length;i++)
		{
			if(_cards[i - 1].NumberCard!=0)
			{
				if(_cards[i - 1].NumberCard-_cards[i].NumberCard>1)
				{
					if(_cards[_start].NumberCard-_cards[i-1].NumberCard>=4)
					{
						CardMauBinh[] _temp=new CardMauBinh[i-_start];
						for(int j=0;j<_temp.Length;j++)
						{
							_temp[j]=_cards[j+_start];
						}
						_lstStraights.Add(_temp);
					}
					else if(_cards[_start].NumberCard==0)
					{
						if(_cards[_start].NumberCard-_cards[i-1].NumberCard> -10)
						{
							CardMauBinh[] _temp=new CardMauBinh[i-_start];
							for(int j=0;j<_temp.Length;j++)
							{
								_temp[j]=_cards[j+_start];
							}
							_lstStraights.Add(_temp);
						}
					}
					_start=i;
				}
			}
			else if(_cards[i].NumberCard!=0)
			{
				// After a rank 0 card, a following rank 12 keeps the run going, because 13-12 is
				// 1; any lower rank starts a new run at that card.
				if(13-_cards[i].NumberCard>1)
					_start=i;
			}
			if(i==_cards.Length-1)
			{
				if(_cards[i].NumberCard ==1&&_cards[0].NumberCard==0)
				{
					if(_cards[0].NumberCard==0)
					{
						// Low run: from _start, which must be rank 4 or higher, down to rank 1,
						// followed by up to four rank 0 cards. Example: ranks 4,3,2,1 plus a rank
						// 0 card.
						if(_cards[_start].NumberCard>=4)
						{
							List<CardMauBinh> _lstTemp=new List<CardMauBinh>();
							for(int j=_start;j<_cards.Length;j++)
							{
								_lstTemp.Add(_cards[j]);
							}
							for(int j=0;j<4;j++)
							{
								if(_cards[j].NumberCard==0)
								{
									_lstTemp.Add(_cards[j]);
								}
								else
								{
									break;
								}
							}
							_lstStraights.Add(ConvertArrCard(_lstTemp));

						}
							 
					}
				}
				else if(_cards[_start].NumberCard-_cards[i].NumberCard>=4||_cards[_start].NumberCard==0&&_cards[i].NumberCard!=0&&_cards[i].NumberCard<10)
				{
					CardMauBinh[] _temp=new CardMauBinh[i-_start+1];
					for(int j=0;j<_temp.Length;j++)
					{
						_temp[j]=_cards[j+_start];
					}
					_lstStraights.Add(_temp);
				}
			}

		}
		if(_lstStraights.Count>0)
		{
			
			return _lstStraights;

		}
		return null;
	}
	
	/// <summary>
	/// Builds the first triple plus the two last-sorted cards of the other ranks, or as many as
	/// there are when fewer are left. Every card sharing the triple's rank is left out of the kickers.
	/// </summary>
	static CardMauBinh[] GetTypeThreeKind(CardMauBinh[] _cards)
	{

		List<CardMauBinh[]> _lstThreeKind=SearchThreeKind(_cards);
		if(_lstThreeKind.Count!=0)
		{
			List<CardMauBinh> _listRest=RestCard(_cards,ConvertArrCard( _lstThreeKind[0]));
			// The length is five, or four when only one card of another rank remains, so the
			// triple then takes that one card.
			CardMauBinh[] _arrTemp=new CardMauBinh[System.Math.Min(5,3+_listRest.Count)];

			_arrTemp[0]=_lstThreeKind[0][0];
			_arrTemp[1]=_lstThreeKind[0][1];
			_arrTemp[2]=_lstThreeKind[0][2];
			for(int i=3;i<_arrTemp.Length;i++)
			{
				// i=3 takes the last rest card and i=4 the one before it.
				_arrTemp[i]=_listRest[_listRest.Count+2-i];
			}
			return Arrange(_cards,_arrTemp);
		}
		return null;
	}

	/// <summary>
	/// Needs at least two exact pairs. It takes the first and the last pair found and, as the fifth
	/// card, the last card whose rank is in no pair. When every card is in a pair, the
	/// second-to-last pair and one card of the last pair are used instead.
	/// </summary>
	static CardMauBinh[] GetTypeTwoPairs(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstTwoPaidRest=SearchTwoPair(_cards); 

		if(_lstTwoPaidRest.Count>=2)
		{
			List<CardMauBinh> _listCardChose=new List<CardMauBinh>();
			for(int i=0;i<_lstTwoPaidRest.Count;i++)
			{
				_listCardChose.Add(_lstTwoPaidRest[i][0]);
				_listCardChose.Add(_lstTwoPaidRest[i][1]);
			}
			List<CardMauBinh> _listRest=RestCard(_cards,_listCardChose);
 
			CardMauBinh[] _arrTemp=new CardMauBinh[5];

			if(_listRest.Count>0)
			{
				_arrTemp[0]=_lstTwoPaidRest[0][0];
				_arrTemp[1]=_lstTwoPaidRest[0][1];
				_arrTemp[2]=_lstTwoPaidRest[_lstTwoPaidRest.Count-1][0];
				_arrTemp[3]=_lstTwoPaidRest[_lstTwoPaidRest.Count-1][1];
				_arrTemp[4]=_listRest[_listRest.Count-1];
				return Arrange(_cards,_arrTemp);
			}
			else
			{
				_arrTemp[0]=_lstTwoPaidRest[0][0];
				_arrTemp[1]=_lstTwoPaidRest[0][1];
				_arrTemp[2]=_lstTwoPaidRest[_lstTwoPaidRest.Count-2][0];
				_arrTemp[3]=_lstTwoPaidRest[_lstTwoPaidRest.Count-2][1];
				_arrTemp[4]=_lstTwoPaidRest[_lstTwoPaidRest.Count-1][0];
				return  Arrange(_cards,_arrTemp);
 			} 
		}
		return null;
	}

	/// <summary>
	/// SearchPair sorts _cards in place, so the kickers below come from sorted order. With five or
	/// more cards the pair gets the last three cards of other ranks; with fewer, it gets all of
	/// them.
	/// </summary>
	static CardMauBinh[] GetTypePair(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstPair=SearchPair(_cards);
		


		if(_lstPair.Count!=0)
		{
			if(_cards.Length>= 5)
			{
				
				List<CardMauBinh> _listRest=RestCard(_cards,ConvertArrCard( _lstPair[0]));
				CardMauBinh[] _result=new CardMauBinh[5];
				_result[0]=_lstPair[0][0];
				_result[1]=_lstPair[0][1];
				_result[2]=_listRest[_listRest.Count-1];
				_result[3]=_listRest[_listRest.Count-2];
				_result[4]=_listRest[_listRest.Count-3];
				return  Arrange(_cards,_result);
			}
			else
			{
				CardMauBinh[] _result=new CardMauBinh[_cards.Length];
				_result[0]=_lstPair[0][0];
				_result[1]=_lstPair[0][1];
				List<CardMauBinh> _listRest=RestCard(_cards,ConvertArrCard( _lstPair[0]));

				for(int i=0;i<_listRest.Count;i++)
				{
					_result[i+2]=_listRest[i];
				}
				return  Arrange(_cards,_result);
			}

		}
		return null;
	}

	/// <summary>
	/// Puts the first sorted card, a rank 0 card if there is one, with the last four in sorted
	/// order; needs at least five cards.
	/// </summary>
	static CardMauBinh[] GetTypeHightCard(CardMauBinh[] _cards)
	{
		CardMauBinh[] _arrangeCard=ArrangeCard(_cards);
		CardMauBinh[] listHightCard =new CardMauBinh[5];
		listHightCard[0]= _arrangeCard[0];
		listHightCard[1]= _arrangeCard[_arrangeCard.Length - 4];
		listHightCard[2]= _arrangeCard[_arrangeCard.Length - 3];
		listHightCard[3]= _arrangeCard[_arrangeCard.Length - 2];
		listHightCard[4]= _arrangeCard[_arrangeCard.Length - 1];
		return Arrange(_cards, listHightCard);
	}


	/// <summary>
	/// Returns a new array of fullCard's size: limbcard's cards first, then each fullCard card
	/// whose IdCard is not in limbcard, in their order. Every entry is a new card built from its
	/// IdCard, so later in-place sorts of the result do not touch the caller's card objects.
	/// </summary>
	static CardMauBinh[] Arrange(CardMauBinh[] fullCard, CardMauBinh[] limbcard)
	{
		CardMauBinh[] OutputCard = new CardMauBinh[fullCard.Length];
		for (int j = 0; j < limbcard.Length; j++)
		{
			OutputCard[j] = limbcard[j];
		}
		int k = limbcard.Length;
		for (int j = 0; j < fullCard.Length; j++)
		{
			bool kt = false;
			for (int i = 0; i < limbcard.Length; i++)
			{
				if (fullCard[j].IdCard == limbcard[i].IdCard)
				{
					kt = true;
					break;
				}
			}
			if (kt == false)
			{
				OutputCard[k] = fullCard[j];
				k++;
			}
		}
		return ConvertCard (OutputCard);
	}
	static CardMauBinh[] ConvertCard(CardMauBinh[] _card)
	{
		CardMauBinh[] outCorrectCard=new CardMauBinh[_card.Length];
		for(int i=0;i<outCorrectCard.Length;i++)
		{
			outCorrectCard[i]=new CardMauBinh(_card[i].IdCard);
		}
		return outCorrectCard;
	}
 
 

	static List<CardMauBinh[]> SearchPair(CardMauBinh[] _cards)
	{
		List<CardMauBinh[]> _lstPair=new List<CardMauBinh[]>();

		_cards=ArrangeCard(_cards);

		for(int i=0;i<_cards.Length-1;i++)
		{
			if(_cards[i].NumberCard==_cards[i+1].NumberCard)
			{ 
					CardMauBinh[] _temp=new CardMauBinh[2];
					_temp[0]=_cards[i];
					_temp[1]=_cards[i+1];
					_lstPair.Add(_temp);
				
			}
			
		}
		return _lstPair;
	}

	/// <summary>
	/// Orders the cards in place by swapping IdCard values between the card objects instead of
	/// moving the objects. Rank 0 cards go first, then the others, each group by falling IdCard.
	/// Any array or list sharing these objects sees the change, and the same array is returned.
	/// </summary>
	static CardMauBinh[] ArrangeCard(CardMauBinh[] _cards)
	{
		for(int i=0;i<_cards.Length;i++)
		{
			for(int j=i;j<_cards.Length;j++)
			{
				if(_cards[i].IdCard<_cards[j].IdCard)
				{
					if(_cards[i].NumberCard!=0)
					{
						int temp=_cards[i ].IdCard;
						_cards[i].IdCard=_cards[j].IdCard;
						_cards[j].IdCard=temp;
					}
					else if(_cards[j].NumberCard==0)
					{
						int temp=_cards[i ].IdCard;
						_cards[i].IdCard=_cards[j].IdCard;
						_cards[j].IdCard=temp;
					}
				}
				else if(_cards[j].NumberCard==0)
				{
					if(_cards[i].NumberCard!=0)
					{
						int temp=_cards[i ].IdCard;
						_cards[i].IdCard=_cards[j].IdCard;
						_cards[j].IdCard=temp;
					}
				}
			}
		}
		return _cards;
	}

	/// <summary>
	/// List version of the sort above, with the same in-place swapping of IdCard values.
	/// </summary>
	static List<CardMauBinh> ArrangeCard(List<CardMauBinh> _cards)
	{
		for(int i=0;i<_cards.Count;i++)
		{
			for(int j=i;j<_cards.Count ;j++)
			{
				if(_cards[i].IdCard<_cards[j].IdCard)
				{
					if(_cards[i].NumberCard!=0)
					{
						int temp=_cards[i ].IdCard;
						_cards[i].IdCard=_cards[j].IdCard;
						_cards[j].IdCard=temp;
					}
					else if(_cards[j].NumberCard==0)
					{
						int temp=_cards[i ].IdCard;
						_cards[i].IdCard=_cards[j].IdCard;
						_cards[j].IdCard=temp;
					}
				}
				else if(_cards[j].NumberCard==0)
				{
					if(_cards[i].NumberCard!=0)
					{
						int temp=_cards[i ].IdCard;
						_cards[i].IdCard=_cards[j].IdCard;
						_cards[j].IdCard=temp;
					}
				}
			}
		}
		return _cards;
	}
	/// <summary>
	/// Always returns 0.
	/// </summary>
	static int PoindCard(CardMauBinh[] _cards)
	{
		int poind = 0;

		return poind;
	}

	/// <summary>
	/// Scores how one card fits arrCards: 1 if arrCards has no straight but does have one with the
	/// card added, 2 if the card matches the rank of two equal neighbours, 3 if it matches any
	/// card's rank, and 0 otherwise. The first SearchStraight call sorts arrCards in place, which
	/// groups equal ranks for the pair check.
	/// </summary>
	static int Trash(CardMauBinh _card,CardMauBinh[] arrCards)
	{
		int trash = 0;
		if (SearchStraight(arrCards)==null&&SearchStraight(ConnectCard(arrCards,_card))!=null)
		{
			trash=1;
			return trash;
 		} 
		else
		{
			
			for(int i=0;i<arrCards.Length-1;i++)
			{
				if(arrCards[i].NumberCard==arrCards[i+1].NumberCard&&arrCards[i].NumberCard ==_card.NumberCard)
				{
					trash = 2;
					return trash;
				} 
			}
			for(int i=0;i<arrCards.Length ;i++)
			{
				if(_card.NumberCard ==arrCards[i].NumberCard)
				{
					trash=3;
					return trash;
				} 
			}
		}
		return trash;
	}

	/// <summary>
	/// Always returns an empty list.
	/// </summary>
	static List<CardMauBinh> Trash(CardMauBinh[] _cards)
	{
		List<CardMauBinh> list=new List<CardMauBinh>();
 		return list;
	}
	/// <summary>
	/// Concatenates the two arrays, first then second, holding the same card objects.
	/// </summary>
	static CardMauBinh[] ConnectCard(CardMauBinh[] _card1,CardMauBinh[] _card2){
		CardMauBinh[] _arrCard=new CardMauBinh[_card1.Length + _card2.Length];
		for(int i=0;i<_card1.Length;i++){
			_arrCard[i]=_card1[i];
		}
		for(int i=0;i<_card2.Length;i++){
			_arrCard[_card1.Length+i]=_card2[i];
		}
		return _arrCard;
	}
	static CardMauBinh[] ConnectCard(CardMauBinh[] _cards1,CardMauBinh _card2){
		CardMauBinh[] _arrCard=new CardMauBinh[_cards1.Length + 1];
		for(int i=0;i<_cards1.Length;i++){
			_arrCard[i]=_cards1[i];
		}
			_arrCard[_cards1.Length]=_card2;
		return _arrCard;
	}

	/// <summary>
	/// Copies references between list and array; the cards themselves are shared.
	/// </summary>
	static CardMauBinh[] ConvertArrCard(List<CardMauBinh> listCard)
	{
		CardMauBinh[] listCardConvert =new CardMauBinh[listCard.Count];
		for(int i=0;i<listCard.Count;i++)
		{
			listCardConvert[i] = listCard[i];
		}
		return listCardConvert;
	}

	static List<CardMauBinh> ConvertArrCard(CardMauBinh[] listCard)
	{
		List<CardMauBinh> listCardConvert =new List<CardMauBinh>();
		for(int i=0;i<listCard.Length;i++)
		{
			listCardConvert.Add ( listCard[i]);
		}
		return listCardConvert;
	}

	/// <summary>
	/// Returns the cards of _fullCard whose rank matches no card in _listCard, so every copy of
	/// those ranks is left out.
	/// </summary>
	static List<CardMauBinh> RestCard(CardMauBinh[] _fullCard,List<CardMauBinh> _listCard)
	{
		List<CardMauBinh> _lstRest=new List<CardMauBinh>();
		for(int i=0;i<_fullCard.Length;i++)
		{
			bool kt=false;
			for(int j=0;j<_listCard.Count;j++)
			{
				if(_fullCard[i].NumberCard == _listCard[j].NumberCard)
				{
					kt=true;
					break;
				}
			}
			if(kt==false)
			{
				_lstRest.Add(_fullCard[i]);
			}
		}
		return _lstRest;
	}
	/// <summary>
	/// Returns _listCard followed by the cards of _fullCard whose rank matches none of it; the
	/// result can be shorter than _fullCard.
	/// </summary>
	static CardMauBinh[] RestCard(CardMauBinh[] _fullCard,CardMauBinh[] _listCard)
	{
		List<CardMauBinh> _lstRest=new List<CardMauBinh>();
		for(int i=0;i<_listCard.Length;i++)
		{

			_lstRest.Add(_listCard[i]);
		}
		for(int i=0;i<_fullCard.Length;i++)
		{
			bool kt=false;
			for(int j=0;j<_listCard.Length;j++)
			{
				if(_fullCard[i].NumberCard == _listCard[j].NumberCard)
				{
					kt=true;
					break;
				}
			}
			if(kt==false)
			{
				_lstRest.Add(_fullCard[i]);
			}
		}
		return ConvertArrCard(_lstRest);
	}

	/// <summary>
	/// Returns _fullCard without the cards whose IdCard appears in _cards. i steps back after each
	/// removal so the card shifted into that place is checked.
	/// </summary>
	static CardMauBinh[] SubCardInList(CardMauBinh[] _fullCard, CardMauBinh[] _cards)
	{
		List<CardMauBinh> _list=ConvertArrCard(_fullCard);
		for(int i=0;i<_list.Count;i++)
		{
			for(int j=0;j<_cards.Length;j++)
			{
				if(_list[i].IdCard ==_cards[j].IdCard)
				{
					_list.RemoveAt(i);
					i--;
					break;
				}
			}
		}
		return ConvertArrCard(_list);
	}
 

}
