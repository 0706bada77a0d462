/*
 * Classifies and scores Mau Binh hands of 13 CardMauBinh cards, looking only at NumberCard and
 * SuiteCard. LimbsCard splits a hand into limb 1 (cards 0–4), limb 2 (cards 5–9) and limb 3 (cards
 * 10–12). CheckLimbsCard and CheckLimbs3 rank a single limb, CompareLimbs breaks ties through the
 * private Compare helpers, and CheckMauBinh looks for a whole-hand pattern. CheckErr flags a hand
 * whose limb order is broken. CompairPlayerCard combines fouls, PointMauBinh scores and
 * CheckLimbsCardSpecial multipliers into one score for player 1 against player 2. When comparing,
 * rank 0 counts as the highest because GetNumberCard remaps it to 13, and no state is kept between
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulesMauBinh {

    /// <summary>
    /// Categories run from strongest to weakest, and CompareLimbs treats a smaller enum value as
    /// the stronger limb, so reordering or inserting members changes every limb comparison.
    /// </summary>
    public enum TypeLimbs {
		STRAIGHT_FLUSH,
		FOUR_KIND,
		FULL_HOUSE,
		FLUSH,
		STRAIGHT,
		THREE_KIND,
		TWO_PAIRS,
		ONE_PAIR,
		HIGH_CARD
	}

	/// <summary>
	/// Unlike TypeLimbs, member order here does not decide anything: CheckMauBinh tests patterns in
	/// its own order and PointMauBinh assigns each its score.
	/// </summary>
	public enum TypeMauBinh {
		THIRTEEN_SUITE,
		FOUR_THREE_KIND,
		THIRTEEN_STRAIGHT,
		SAME_COLOR,
		FIVE_PAIRS_ONE_THREE_KIND,
		SIX_PAIRS,
		THREE_STRAIGHT,
		THREE_FLUSH,
		TWELVE_SAME_COLOR,
		NO_MAU_BINH
	}

	public RulesMauBinh() {
		
	}

	//kiểm tra chi là gì 
	public static TypeLimbs CheckLimbsCard (CardMauBinh[] _card) {
		//neu chi ko phai la chi 3 cay
		if (_card.Length != 3) {
			// Tests run from strongest to weakest and the first match wins, so a straight flush is
			// never reported as a plain flush, and four of a kind or a full house is caught before
			// the three-of-a-kind test, which would also match them.
			if(CheckRoyalFlush(_card)) {
				return TypeLimbs.STRAIGHT_FLUSH;
			} else if(CheckFourKind(_card)) {
				return TypeLimbs.FOUR_KIND;
			} else if(CheckFullHouse(_card)) {
				return TypeLimbs.FULL_HOUSE;
			} else if(CheckFlush(_card)) {
				return TypeLimbs.FLUSH;
			} else if(CheckStraight(_card)) {
				return TypeLimbs.STRAIGHT;
			} else if(CheckThreeKind(_card)) {
				return TypeLimbs.THREE_KIND;
			} else if(CheckTwoPairs(_card)) {
				return TypeLimbs.TWO_PAIRS;
			} else if(CheckOnePairs(_card)) {
				return TypeLimbs.ONE_PAIR;
			} else {
				return TypeLimbs.HIGH_CARD;
			}
		} 
		//neu chi la chi 3 cay
		else {
			return CheckLimbs3(_card);
		}
	}

	// Kiểm tra chi 3 lá
	public static TypeLimbs CheckLimbs3(CardMauBinh[] _card) {
		// Only raw ranks are compared here; suits and runs are ignored, so a 3-card limb can only
		// be THREE_KIND, ONE_PAIR or HIGH_CARD.
		if(_card[0].NumberCard == _card[1].NumberCard && _card[1].NumberCard == _card[2].NumberCard) {
			return TypeLimbs.THREE_KIND;
		}else if( _card[0].NumberCard == _card[1].NumberCard || _card[1].NumberCard == _card[2].NumberCard || _card[0].NumberCard == _card[2].NumberCard) {
			return TypeLimbs.ONE_PAIR;
		} else {
			return TypeLimbs.HIGH_CARD;
		}
	}

	//kiểm tra cùng chất và liên tiếp
	public static bool CheckRoyalFlush(CardMauBinh[] _card) {
		if(CheckStraight(_card) && CheckFlush(_card)) {
			return true;
		}
		return false;
	}

	//Kiểm tra tứ quý
	public static bool CheckFourKind(CardMauBinh[] _card) {
		// Expects exactly five cards, because the loop fills five entries whatever the array
		// length; CheckLimbsCard reaches this only for limbs that are not 3 cards.
		int[] _number = new int[_card.Length];
		for(int i = 0; i < 5; i++) {
			_number[i] = _card[i].NumberCard;
		}
		//xắp xếp thứ tự
		_number = Arrange(_number);

		//trường hợp ko có my bụng
		if(_number[0]  == _number[3] || _number[1] == _number[4]) {
			return true;
		}
		return false;
	}

	public static bool CheckFullHouse(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for(int i = 0; i < 5; i++) {
			_number[i] =  _card[i].NumberCard;
		}
		//xắp xếp thứ tự
		_number = Arrange(_number);

		//trường hợp ko my bụng
		if(_number[0] == _number[2] && _number[3] == _number[4] || 
		_number[0] == _number[1] && _number[2] == _number[4]) {
			return true;
		}
		return false;
	}

	//kiểm tra cùng chất
	public static bool CheckFlush(CardMauBinh[] _card) {
		// Works for any length including the 3-card limb, but needs at least one card; true when
		// every suit equals the first card's.
		var _suiteTmp = _card[0].SuiteCard;
		for(int i = 1; i < _card.Length; i++) {
			if(_suiteTmp != _card[i].SuiteCard) {
				return false;
			}
		}
		return true;
	}

	//kiểm tra sảnh
	public static bool CheckStraight(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for(int i = 0; i < _card.Length; i++) {
			_number[i] = _card[i].NumberCard;
		}
		//xắp xếp thứ tự
		_number = Arrange(_number);

		//trường hợp sảnh lớn nhất
		if(_number[0] == 0 && _number[_card.Length - 1] == (13 - 1)) {
			for(int i = 1; i < _number.Length - 1; i++) {
				if(_number[i + 1] - _number[i] != 1) {
					return false;
				}
			}
			return true;
		}

		//trường hợp bình thường
		for(int i = 0; i < _number.Length - 1; i++) {
			if(_number[i + 1] - _number[i] != 1) {
				return false;
			}
		}
		return true;
	}

	//kiểm tra sam co
	public static bool CheckThreeKind(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for(int i = 0; i < _card.Length; i++) {
			_number[i] = _card[i].NumberCard;
		}
		//xắp xếp thứ tự
		_number = Arrange(_number);
		
		//truuowng hop bt ko my bung
		if(_number[0] == _number[2] || _number[1] == _number[3] || _number[2] == _number[4]) {
			return true;
		}
		return false;
	}

	//kiểm tra thú
	public static bool CheckTwoPairs(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for(int i = 0; i < _card.Length; i++) {
			_number[i] = _card[i].NumberCard;
		}
		//xắp xếp thứ tự
		_number = Arrange(_number);
		
		//trương hợp bt ko my bùng
		if(_number[0] == _number[1] && _number[2] == _number[3] || 
		_number[0] == _number[1] && _number[3] == _number[4] || 
		_number[1] == _number[2] && _number[3] == _number[4]) {
			return true;
		}
		return false;
	}

	//kiểm tra đôi
	public static bool CheckOnePairs(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for(int i = 0; i < _card.Length; i++) {
			_number[i] = _card[i].NumberCard;
		}
		//xắp xếp thứ tự
		_number = Arrange(_number);
		
		//trương hợp bt ko my bùng
		if(_number[0] == _number[1] || 
		_number[1] == _number[2] || 
		_number[2] == _number[3] || 
		_number[3] == _number[4]) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sorts ascending in place by swapping each smaller later value into position i, and returns
	/// the same array it was given. Every caller passes a freshly built rank array, so the card
	/// arrays are never reordered.
	/// </summary>
	private static int[] Arrange(int[] _number) {
		for(int i = 0; i < _number.Length; i++) {
			int tmp =  _number[i];
			for(int j = i; j < _number.Length; j++) {
				if(tmp > _number[j]) {
					tmp = _number[j];
					int tmp1 =  _number[i];
					_number[i] = _number[j];
					_number[j] = tmp1;
				}
			}
		}
		return _number;
	}

	//KIỂM TRA MẬU BINH
	public static TypeMauBinh CheckMauBinh(CardMauBinh[] _card) {
		// The first match wins, so the order sets priority. A one-suit hand is THIRTEEN_SUITE
		// before SAME_COLOR, and SAME_COLOR comes before TWELVE_SAME_COLOR, which it would also
		// satisfy. FIVE_PAIRS_ONE_THREE_KIND comes before SIX_PAIRS, which it requires. All 13
		// cards are expected in limb order, since the last two checks split them with LimbsCard.
		if (CheckThirteenSuite (_card)) {
			return TypeMauBinh.THIRTEEN_SUITE;
		} else if (CheckFour_Three_Kind (_card)) {
			return TypeMauBinh.FOUR_THREE_KIND;
		} else if (CheckThirteenStraight (_card)) {
			return TypeMauBinh.THIRTEEN_STRAIGHT;
		} else if (CheckSameColor (_card)) {
			return TypeMauBinh.SAME_COLOR;
		}else if (CheckTwelveSameColor (_card)) {
			return TypeMauBinh.TWELVE_SAME_COLOR;
		} else if (CheckFivePairsOneThreeKind (_card)) {
			return TypeMauBinh.FIVE_PAIRS_ONE_THREE_KIND;
		} else if (CheckSixPairs (_card)) {
			return TypeMauBinh.SIX_PAIRS;
		} else if (CheckThreeStraigh (_card)) {
			return TypeMauBinh.THREE_STRAIGHT;
		} else if (CheckThreeFlush (_card)) {
			return TypeMauBinh.THREE_FLUSH;
		} else {
			return TypeMauBinh.NO_MAU_BINH;
		}
	}
	//13_LA_MAU
	public static bool CheckThirteenSuite(CardMauBinh[] _card) {
		// Same test as CheckFlush, applied to the whole hand.
		var _suiteTmp = _card [0].SuiteCard;
		for (int i = 1; i < _card.Length; i++) {
			if (_card [i].SuiteCard != _suiteTmp) {
				return false;
			}
		}
		return true;
	}

	//TU QUY_CO 3==============
	public static bool CheckFour_Three_Kind(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for (int i = 0; i < _number.Length; i++) {
			_number [i] = _card [i].NumberCard;
		}
		//sap xep lai
		_number = Arrange (_number);

		// check allows one unmatched rank to be skipped once, and a run of three equal sorted
		// values is consumed as a triple. Example {1,1,1,2,5,5,5,7,7,7,9,9,9}: the triple at 0
		// moves j to 3, and the single 2 uses the skip. Triples at 4, 7 and 10 then bring j to 13
		// and the method returns true. A second unmatched card returns false.
		bool check = true;
		int j = 0;
		while (j < _card.Length - 2) {
			if (_number [j] == _number [j + 2]) {
				j = j + 3;
			} else {
				if (check) {
					check = false;
					j++;
				} else {
					j = _card.Length;
					return false;
				}
			}
		}
		return true;
	}
	
	//SANH_RONG
	public static bool CheckThirteenStraight(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for (int i = 0; i < _number.Length; i++) {
			_number [i] = _card [i].NumberCard;
		}
		//sap xep lai
		_number = Arrange(_number);

		// All 13 sorted ranks must step by exactly 1, so the hand needs 13 distinct consecutive
		// ranks, e.g. 0 through 12.
		for (int i = 0; i < _card.Length - 1; i++) {
			if (_number[i + 1] - _number[i] != 1) {
				return false;
			}
		}
		return true;
	}

	//LUC_PHE_BON
	public static bool CheckSameColor(CardMauBinh[] _card) {
		int[] _suite = new int[_card.Length];
		for (int i = 0; i < _suite.Length; i++) {
			// Suites are halved with integer division, so suites 0 and 1 both give 0 and suites 2
			// and 3 both give 1; every card must land in the same group.
			_suite [i] = _card [i].SuiteCard / 2;
		}
		int Numsuite = _suite[0];
		for (int i = 1; i < _suite.Length; i++) {
			if (_suite [i] != Numsuite) {
				return false;
			}
		}
		return true;
	}

	//12
	//CON 12 LA CUNG_CHAT
	public static bool CheckTwelveSameColor(CardMauBinh[] _card) {
		bool check = true;
		int[] _suite = new int[_card.Length];
		for (int i = 0; i < _suite.Length; i++) {
			_suite [i] = _card [i].SuiteCard / 2;
		}
		int numsuite;
		//tìm chất của các bộ bài 4B-4C / 4R-4B
		if (_suite[0] == _suite[1]) {
			numsuite = _suite [0];
		} else if (_suite[0] == _suite[2]) {
			numsuite = _suite [0];
		} else {
			numsuite = _suite [1];
		}
		
		for (int i = 0; i < _suite.Length; i++) {
			if (_suite [i] != numsuite) {
				if (check) {
					check = false;
				} else {
					return false;
				}
			}
		}
		return true;
	}

	//LUC_DOI_MOT_SAM
	public static bool CheckFivePairsOneThreeKind(CardMauBinh[] _card) {
		// kiem tra sáu đôi
		if(CheckSixPairs(_card)) {
			// Runs only after CheckSixPairs passes. In sorted order every card must then share its
			// rank with a neighbour: interior cards through the loop, and the last and first cards
			// through the two checks below. With 13 cards, some rank must then appear an odd
			// number of times, three or more.
			int[] _number = new int[_card.Length];
			for (int i = 0; i < _number.Length; i++) {
				_number [i] = _card [i].NumberCard;
			}
			//sap xep lai
			_number = Arrange (_number);

			// kiem tra sam co
			for(int i = 1; i < _card.Length - 1; i++) {
				if(_number[i - 1] != _number[i] && _number[i] != _number[i + 1]) {
					return false;
				}
			}
			if(_number[_card.Length - 1 ] != _number[_card.Length - 2]) {
				return false;
			}
			if(_number[0] != _number[1]) {
				return false;
			}
			return true;
		} else {
			return false;
		}
	}

	//LUC_DOI_THONG
	public static bool CheckSixPairs(CardMauBinh[] _card) {
		int[] _number = new int[_card.Length];
		for (int i = 0; i < _number.Length; i++) {
			_number [i] = _card [i].NumberCard;
		}
		//sap xep lai
		_number = Arrange (_number);
		
		// Same scan as CheckFour_Three_Kind but in steps of two: equal neighbours are consumed as
		// a pair and one unmatched card is allowed. {1,1,2,2,3,3,4,4,5,5,6,6,9} pairs up to j=12,
		// where the loop stops and returns true. A triple such as 1,1,1 uses up the allowance on
		// its third card.
		bool check = true;
		int j = 0;
		while (j < _card.Length - 1)
		{
			if (_number [j] == _number [j + 1]) {
				j = j + 2;
			} else {
				if(check) {
					check = false;
					j++;
				} else {
					j = _card.Length;
					return false;
				}
			}
		}
		return true;
	}

	//BA_SANH
	public static bool CheckThreeStraigh(CardMauBinh[] _card) {
		// Each limb goes through CheckStraight, so the 3-card limb 3 can count as a straight, and
		// 0 may sit at either end of a run.
		CardMauBinh[] _cb1 = LimbsCard (_card, 1);
		CardMauBinh[] _cb2 = LimbsCard (_card, 2);
		CardMauBinh[] _cb3 = LimbsCard (_card, 3);
		if (CheckStraight (_cb1) && CheckStraight (_cb2) && CheckStraight(_cb3)) {
			return true;
		}
		return false;
	}
	//BA_THUNG
	public static bool CheckThreeFlush(CardMauBinh[] _card) {
		CardMauBinh[] _cb1 = LimbsCard (_card, 1);
		CardMauBinh[] _cb2 = LimbsCard (_card, 2);
		CardMauBinh[] _cb3 = LimbsCard (_card, 3);
		if (CheckFlush (_cb1) && CheckFlush (_cb2)  && CheckFlush (_cb3)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies card references: 0–4 for limb 1, 5–9 for limb 2 and 10–12 for limb 3, so the hand
	/// needs at least 13 cards. Any other limb number returns null.
	/// </summary>
	public static CardMauBinh[] LimbsCard(CardMauBinh[] _card, int limb) {
		CardMauBinh[] newCard = null;
		switch (limb) {
		case 1:	
			newCard = new CardMauBinh[5];
			for(int i = 0; i < 5; i++) {
				newCard[i] = _card[i];
			}
			break;
		case 2:	
			newCard = new CardMauBinh[5];
			for(int i = 0; i < 5; i++) {
				newCard[i] = _card[i + 5];
			}	
			break;
		case 3:
			newCard = new CardMauBinh[3];
			for(int i = 0; i < 3; i++) {
				newCard[i] = _card[i + 10];
			}
			break;
		};
		return newCard;
	}
	
	/// <summary>
	/// Returns 1 when the first limb is stronger, 2 when the second is, and 0 on a full tie.
	/// Because a smaller TypeLimbs value wins, a FLUSH (3) beats a STRAIGHT (4).
	/// </summary>
	public static int CompareLimbs (CardMauBinh[] _card1, CardMauBinh[] _card2) {
		TypeLimbs limb1,limb2;
		// A 3-card second limb is always ranked with CheckLimbs3, while the first limb is ranked
		// by its own length. This lets a 5-card limb be measured against the 3-card limb 3 on the
		// same scale.
		if (_card2.Length > 3) {
			limb1 = CheckLimbsCard (_card1);
			limb2 = CheckLimbsCard (_card2);
		} else {
			limb2 = CheckLimbs3(_card2);
			if(_card1.Length > 3) {
				limb1 = CheckLimbsCard (_card1);
			} else {
				limb1 = CheckLimbs3(_card1);
			}
		}

		if (limb1 < limb2) {
			return 1;
		} else if (limb1 > limb2) {
			return 2;
		} else {
			// Equal categories go to a tie-break helper chosen by category; if that helper also
			// finds no difference it returns 0.
			if(limb1 == TypeLimbs.STRAIGHT_FLUSH || limb1 == TypeLimbs.STRAIGHT || limb1 == TypeLimbs.HIGH_CARD || limb1 == TypeLimbs.FLUSH) {
				return CompareNumberCard(_card1,_card2);
			} else if (limb1 == TypeLimbs.FULL_HOUSE || limb1 == TypeLimbs.THREE_KIND || limb1 == TypeLimbs.FOUR_KIND) {
				// In a sorted four of a kind, full house or triple, the middle card always belongs
				// to the set, so index 2 decides the result.
				return CompareFourKindAndTreeKind(_card1,_card2);
			} else if(limb1 == TypeLimbs.TWO_PAIRS) {
				return CompairTwoPairs(_card1,_card2);
			} else if(limb1 == TypeLimbs.ONE_PAIR) {
				return CompareOnePairs(_card1,_card2);
			}
		}
		return 0;
	}

	//so sánh liên tiếp 1,2
	private static int CompareNumberCard(CardMauBinh[] _card1, CardMauBinh[] _card2) {
		int[] card1 = GetNumberCard(_card1);
		int[] card2 = GetNumberCard(_card2);

		// Both rank lists arrive sorted with 0 remapped to 13 and are compared from the highest
		// card down; the first difference decides. When lengths differ, numAdd shifts the first
		// list so the top cards line up. {3,5,7,9,13} against {4,9,13} gives numAdd 2: it compares
		// 13/13, then 9/9, then 7 against 4, and returns 1.
		int numAdd = _card1.Length - _card2.Length;
		if(numAdd != 0){
			for(int i = _card2.Length - 1; i >= 0; i-- ) {
				if(card1[i + numAdd] != card2[i]) {
					if(card1[i + numAdd] > card2[i]) {
						return 1;
					} else {
						return 2;
					}
				}
			}
		} else {
			for (int i = _card2.Length - 1; i >= 0; i--) {
				if (card1 [i] != card2 [i]) {
					if (card1 [i] > card2 [i]) {
						return 1;
					} else {
						return 2;
					}
				}
			}
		}
		return 0;
	}

	//so sánh tứ quý và sam
	private static int CompareFourKindAndTreeKind(CardMauBinh[] _card1, CardMauBinh[] _card2) {
		// Remapped ranks are used, so a set of rank 0 (13) beats a set of rank 12. Equal middle
		// ranks return 0 without looking at the other cards.
		int [] card1 = GetNumberCard (_card1);
		int [] card2 = GetNumberCard (_card2);

		if (card1 [2] > card2 [2]) {
			return 1;
		} else if (card1[2] < card2[2]) {
			return 2;
		} else {
			return 0;
		}
	}

	//so sánh đôi
	private static int CompareOnePairs(CardMauBinh[] _card1, CardMauBinh[] _card2) {
		int [] card1 = GetNumberCard (_card1);
		int [] card2 = GetNumberCard (_card2);

		// d1 and d2 take the rank of the last equal neighbours in each remapped sorted list, which
		// is the pair's rank. A higher pair wins outright: {2,5,9,9,11} beats {4,6,7,7,13}. Equal
		// pairs fall back to CompareNumberCard over all cards.
		int d1 = 0;
		int d2 = 0;
		for (int i = 0; i < _card1.Length - 1; i++) {
			if(card1[i] == card1[i + 1]) {
				d1 = card1[i];
			}
		}
		for (int i = 0; i < _card2.Length - 1; i++) {
			if(card2[i] == card2[i + 1]) {
				d2 = card2[i];
			}
		}
		if (d1 != d2) {
			if(d1 > d2) {
				return 1;
			} else {
				return 2;
			}
		} else {
			return CompareNumberCard(_card1, _card2);
		}
	}

	//so sánh thú
	private static int CompairTwoPairs(CardMauBinh[] _card1, CardMauBinh[] _card2) {
		int [] card1 = GetNumberCard (_card1);
		int [] card2 = GetNumberCard (_card2);
		
		int [] _d1 = new int[2];
		int [] _d2 = new int[2];
		
		// In a sorted 5-card list, a pair found at index 0 or 1 is the lower pair and goes to slot
		// 1, and one found at index 2 or 3 goes to slot 0. So {3,3,7,7,10} gives {7,3} and
		// {3,5,5,7,7} gives {7,5}.
		for (int i = 0; i < _card1.Length - 1; i++) {
			if(card1[i] == card1[i + 1]) {
				if(i < 2) {
					_d1[1] = card1[i];
				} else {
					_d1[0] = card1[i];
				}
			}
		}
		for (int i = 0; i < _card2.Length - 1; i++) {
			if(card2[i] == card2[i + 1]) {
				if(i < 2) {
					_d2[1] = card2[i];
				} else {
					_d2[0] = card2[i];
				}
			}
		}
		
		// Higher pairs are compared first, then lower pairs, then all cards through
		// CompareNumberCard.
		for(int i = 0; i < 2; i++) {
			if(_d1[i] > _d2[i]) {
				return 1;
			} else if(_d1[i] < _d2[i]) {
				return 2;
			}
		}
		return CompareNumberCard(_card1, _card2);
	}

	/// <summary>
	/// Sorts the ranks, turns every 0 into 13, and sorts again so those cards move to the top:
	/// {0,4,5} becomes {13,4,5} and then {4,5,13}. The cards themselves are not changed.
	/// </summary>
	private static int[] GetNumberCard(CardMauBinh[] _card) {
		int [] cardTMP = new int[_card.Length];
		for (int i = 0; i < _card.Length; i++) {
			cardTMP[i] = _card [i].NumberCard;
		}
		cardTMP = Arrange (cardTMP);

		for (int i = 0; i < _card.Length; i++) {
			if(cardTMP[i] == 0) {
				cardTMP[i] = 13;
			}
		}
		return Arrange (cardTMP);
	}

	//KIỂM TRA MẬU THẦU
	public static bool CheckErr(CardMauBinh[] _cardPlayer) {
		// Only a hand without a whole-hand pattern can foul. It fouls when limb 2 beats limb 1 or
		// limb 3 beats limb 2; equal limbs, which return 0, are allowed.
		if (CheckMauBinh(_cardPlayer) == TypeMauBinh.NO_MAU_BINH) {
			if (CompareLimbs (LimbsCard (_cardPlayer, 1), LimbsCard (_cardPlayer, 2)) == 2) {
				return true;
			} else if(CompareLimbs (LimbsCard (_cardPlayer, 2), LimbsCard (_cardPlayer, 3)) == 2) {
				return true;
			}
		} 
		return false;
	}

	public static int CheckLimbsCardSpecial(CardMauBinh[] _card, int limbs) {
		// Returns the multiplier a won limb pays, 1 by default. Limb 3: three of a kind pays 3, or
		// 9 when card 1's rank is 0 (all three share it). Limb 2: a straight flush with middle
		// remapped rank above 7 pays 10, or 20 when its top is 13; a four of a kind pays 8, or 24
		// for rank 0; a full house pays 2. Any other limb number: a straight flush pays 5, or 10
		// with top 13; a four of a kind pays 4, or 12.
		if (limbs == 3) {
			if (CheckLimbs3 (_card) == TypeLimbs.THREE_KIND) {
				if(_card[1].NumberCard == 0) {
					return 9;
				} else {
					return 3;
				}
			}	
		} else if (limbs == 2) {
			TypeLimbs limb1 = CheckLimbsCard (_card);
			if (limb1 == TypeLimbs.STRAIGHT_FLUSH) {
				if(GetNumberCard (_card) [2] > 7) {
					if(GetNumberCard (_card) [4] == 13) {
						return 20;
					}
					return 10;
				}
			} else if (limb1 == TypeLimbs.FOUR_KIND) {
				if(GetNumberCard (_card) [2] == 13) {
					return 24;
				}
				return 8;
			} else if (limb1 == TypeLimbs.FULL_HOUSE) {
				return 2;
			}
		} else {
			TypeLimbs limb1 = CheckLimbsCard(_card);
			if (limb1 == TypeLimbs.STRAIGHT_FLUSH) {
				if(GetNumberCard (_card) [4] == 13) {
					return 10;
				}
				return 5;
			} else if (limb1 == TypeLimbs.FOUR_KIND) {
				if(GetNumberCard (_card)[2] == 13) {
					return 12;
				}
				return 4;
			} 
		}
		return 1;
	}

	public static int CompairPlayerCard(CardMauBinh[] _cardPlayer1, CardMauBinh[] _cardPlayer2) {
		// Returns player 1's net score, positive when player 1 gains. If exactly one player fouls,
		// the other gets either their PointMauBinh score or the sum of their three limb
		// multipliers doubled: plain limbs give 1+1+1 = 3, doubled to 6. If both foul, the score
		// is 0.
		int returnNum = 0;
		if (CheckErr(_cardPlayer1)) {
					if (!CheckErr(_cardPlayer2)) {
				if (CheckMauBinh (_cardPlayer2) != TypeMauBinh.NO_MAU_BINH) {
					return -PointMauBinh (_cardPlayer2);
				} else {
					for (int i = 3; i > 0; i--) {
						if (CheckLimbsCardSpecial (LimbsCard (_cardPlayer2, i), i) == 0) {
							returnNum--;
						} else {
							returnNum -= CheckLimbsCardSpecial (LimbsCard (_cardPlayer2, i), i);
						}
					}
					returnNum *= 2;
				}
					} else {
						returnNum = 0;
					}
		} else if (CheckErr(_cardPlayer2)) {
			if (CheckMauBinh (_cardPlayer1) != TypeMauBinh.NO_MAU_BINH) {
				return PointMauBinh (_cardPlayer1);
			} else {
				for (int i = 3; i > 0; i--) {
					if(CheckLimbsCardSpecial (LimbsCard (_cardPlayer1, i), i) == 0) {
						returnNum++;
					} else {
						returnNum += CheckLimbsCardSpecial (LimbsCard (_cardPlayer1, i), i);
					}
				}
				returnNum *= 2;
			}
		} else {
			// With no foul, plain against plain is settled limb by limb in CompairCard, and a
			// pattern against a plain hand scores that pattern's points. Two patterns leave
			// returnNum at 0.
			if (CheckMauBinh (_cardPlayer1) == TypeMauBinh.NO_MAU_BINH && CheckMauBinh (_cardPlayer2) == TypeMauBinh.NO_MAU_BINH) {
				returnNum = CompairCard (_cardPlayer1, _cardPlayer2);
			}
			if (CheckMauBinh (_cardPlayer1) != TypeMauBinh.NO_MAU_BINH && CheckMauBinh (_cardPlayer2) == TypeMauBinh.NO_MAU_BINH) {
				return PointMauBinh (_cardPlayer1);
			}
			if (CheckMauBinh (_cardPlayer1) == TypeMauBinh.NO_MAU_BINH && CheckMauBinh (_cardPlayer2) != TypeMauBinh.NO_MAU_BINH) {
				return -PointMauBinh (_cardPlayer2);
			}
		}
		return returnNum;
	}

	//TRUONG HOP KO MAU THAU
	private static int CompairCard(CardMauBinh[] _cardPlayer1, CardMauBinh[] _cardPlayer2) {
		if (CheckMauBinh(_cardPlayer1) == TypeMauBinh.NO_MAU_BINH && CheckMauBinh(_cardPlayer2) == TypeMauBinh.NO_MAU_BINH) {
			// point counts limbs won minus limbs lost, and scoreSpecial adds the winner's
			// CheckLimbsCardSpecial for each decided limb; tied limbs add nothing. Winning or
			// losing all three doubles the total, so three plain wins give 3, doubled to 6.
			int point = 0;
			int scoreSpecial = 0;
			for(int i = 3; i > 0; i--) {
				if(CompareLimbs(LimbsCard(_cardPlayer1,i),LimbsCard(_cardPlayer2,i)) == 1) {
					point++;
					scoreSpecial += CheckLimbsCardSpecial(LimbsCard(_cardPlayer1,i),i);
				} else if(CompareLimbs(LimbsCard(_cardPlayer1,i),LimbsCard(_cardPlayer2,i)) == 2) {
					point--;
					scoreSpecial -= CheckLimbsCardSpecial(LimbsCard(_cardPlayer2,i),i);
				}
			}

			if(point == 3 || point == -3) {
				scoreSpecial *= 2;
			}

			return scoreSpecial;
		} else if (CheckMauBinh(_cardPlayer1) != TypeMauBinh.NO_MAU_BINH) {
			return PointMauBinh(_cardPlayer1);
		} else {
			return PointMauBinh(_cardPlayer2);
		}
	}

	private static int PointMauBinh(CardMauBinh[] _cardPlayer) {
		// Each whole-hand pattern has a fixed score, and NO_MAU_BINH gives 0.
		TypeMauBinh type = CheckMauBinh(_cardPlayer);
		switch (type) {
		case TypeMauBinh.THIRTEEN_SUITE:
			return 26;
		case TypeMauBinh.FOUR_THREE_KIND:
			return 25;
		case TypeMauBinh.THIRTEEN_STRAIGHT:
			return 13;
		case TypeMauBinh.SAME_COLOR:
			return 13;
		case TypeMauBinh.FIVE_PAIRS_ONE_THREE_KIND:
			return 8;
		case TypeMauBinh.SIX_PAIRS:
			return 6;
		case TypeMauBinh.THREE_STRAIGHT:
			return 6;
		case TypeMauBinh.THREE_FLUSH:
			return 6;
		case TypeMauBinh.TWELVE_SAME_COLOR:
			return 3;
		case TypeMauBinh.NO_MAU_BINH:
			return 0;
		}
		return 0;
	}

	public static bool isCheckWinAll(CardMauBinh[] _cardPlayer1, CardMauBinh[] _cardPlayer2) {
		// True only when player 1 strictly wins all three limbs; a single loss or tie returns
		// false.
		for (int i = 3; i > 0; i--) {
			if(CompareLimbs(LimbsCard(_cardPlayer1,i),LimbsCard(_cardPlayer2,i)) != 1) {
				return false;
			}
		}

		return true;
	}
	
	
	public static int NumAt(CardMauBinh[] _card) {
		// Counts cards whose raw rank is 0; a null array gives 0.
		int count = 0;
		if (_card != null) {
			for(int i = 0; i < _card.Length; i++) {
				if(_card[i].NumberCard == 0) {
					count++;
				}
			}
		}
		return count;
		
	}
}
