/// <summary>
/// Pairs a friend ID with a score, ordering by ascending score and placing null first.
/// </summary>
public class FriendsData : System.IComparable<FriendsData>{
	public string _ID;
	public int _score;

	public FriendsData(string ID, int score){
		_ID = ID;
		_score = score;
	}

	public int CompareTo(FriendsData other){
		if( other == null ){
			return 1;}

		return _score - other._score;
	}
}
