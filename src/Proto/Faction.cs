/*
 * Protobuf-net contracts for the messages of this group. The ProtoMember numbers are the field
 * tags on the wire and must match the server's. Connection.sendMsg takes a message's id from its
 * class name after the five-letter "Proto" prefix, so Proto10101510 is sent as 10101510. Classes
 * with no digits there, such as PTLeagueItem and ProtoTeamer, serve only as fields of other
 * messages. On decoding, a field the frame lacks keeps its default: 0 for numbers, null for
 * strings and nested messages, and the initializer's empty list for repeated fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
	/// <summary>
	/// Used as one entry of the league lists in Proto50401704, 50401708, 50401709, 80400324 and
	/// 80400325.
	/// </summary>
	[ProtoContract]
	public class PTLeagueItem
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public string prev;
		[ProtoMember(3)] public string name;
		[ProtoMember(4)] public int force;
		[ProtoMember(5)] public int resource;
		/// <summary>
		/// id is a long here, so tag 6 holds a 64-bit varint.
		/// </summary>
		[ProtoMember(6)] public long id;
		[ProtoMember(7)] public int turn;
		/// <summary>
		/// Each string of this repeated field is one entry, kept in the order it was sent.
		/// </summary>
		[ProtoMember(8)] public List<string> opponet = new List<string>();
		[ProtoMember(9)] public int flag;
		[ProtoMember(10)] public int left;
		[ProtoMember(11)] public int occupy;
	}
	/// <summary>
	/// Sent as frame 10101510, with team_id as its only field, under tag 1.
	/// </summary>
	[ProtoContract] public class Proto10101510 { [ProtoMember(1)] public long team_id; }
	[ProtoContract] public class Proto10101512 { [ProtoMember(1)] public int next; }
	/// <summary>
	/// A reply with no teams decodes to an empty team_list, not to null.
	/// </summary>
	[ProtoContract] public class Proto50101505 { [ProtoMember(1)] public List<ProtoTravelTeam> team_list = new List<ProtoTravelTeam>(); }
	[ProtoContract]
	public class Proto50101510
	{
		[ProtoMember(1)] public int team_icon;
		[ProtoMember(2)] public string team_name;
		[ProtoMember(3)] public int team_force;
		[ProtoMember(4)] public string server_name;
		/// <summary>
		/// Each entry of teamer_list is a nested ProtoTeamer under tag 5.
		/// </summary>
		[ProtoMember(5)] public List<ProtoTeamer> teamer_list = new List<ProtoTeamer>();
	}
	[ProtoContract] public class Proto50101511 { [ProtoMember(1)] public List<ProtoTravelPeakBet> bet_list = new List<ProtoTravelPeakBet>(); }
	[ProtoContract] public class Proto50101512 { [ProtoMember(1)] public List<ProtoTravPeakWorth> worth_list = new List<ProtoTravPeakWorth>(); }
	[ProtoContract]
	public class Proto50101520
	{
		/// <summary>
		/// Each entry is a nested ProtoMilitaryExploit under tag 1, and is_knockout is a plain int
		/// under tag 2.
		/// </summary>
		[ProtoMember(1)] public List<ProtoMilitaryExploit> military_exploits_list = new List<ProtoMilitaryExploit>();
		[ProtoMember(2)] public int is_knockout;
	}
	[ProtoContract] public class Proto10401704 { [ProtoMember(1)] public int index; }
	[ProtoContract]
	public class Proto10401705
	{
		[ProtoMember(1)] public int turn;
		[ProtoMember(2)] public long area_id;
		[ProtoMember(3)] public long faction_id;
		[ProtoMember(4)] public int num;
		[ProtoMember(5)] public int bid_index;
	}
	/// <summary>
	/// Both fields are varints. area_id 2 and page 1 encode as the body bytes 08 02 10 01, so
	/// FrameReader.write makes a 16-byte frame whose length field says 16.
	/// </summary>
	[ProtoContract] public class Proto10401708 { [ProtoMember(1)] public int area_id; [ProtoMember(2)] public int page; }
	[ProtoContract]
	public class Proto50401704
	{
		[ProtoMember(1)] public int turn;
		[ProtoMember(2)] public long id;
		[ProtoMember(3)] public List<PTLeagueItem> league_list = new List<PTLeagueItem>();
		/// <summary>
		/// Repeated int, decoded in the order sent; an absent list stays empty.
		/// </summary>
		[ProtoMember(4)] public List<int> bid_list = new List<int>();
	}
	[ProtoContract] public class Proto50401706 { [ProtoMember(1)] public List<ProtoTravelPeakBet> bet_list = new List<ProtoTravelPeakBet>(); }
	[ProtoContract]
	public class Proto50401707
	{
		[ProtoMember(1)] public int self_rank;
		/// <summary>
		/// self_rank sits outside the list, and each rank_list entry is a nested ProtoTopWarRank.
		/// </summary>
		[ProtoMember(2)] public List<ProtoTopWarRank> rank_list = new List<ProtoTopWarRank>();
	}
	[ProtoContract]
	public class Proto50401708
	{
		[ProtoMember(1)] public List<PTLeagueItem> rank_list = new List<PTLeagueItem>();
		[ProtoMember(2)] public long self;
	}
	[ProtoContract]
	public class Proto50401709
	{
		[ProtoMember(1)] public List<PTLeagueItem> record_list = new List<PTLeagueItem>();
		[ProtoMember(2)] public List<ProtoPromotRound> round_list = new List<ProtoPromotRound>();
	}
	[ProtoContract]
	public class Proto80101506
	{
		[ProtoMember(1)] public int knock_max_loss;
		[ProtoMember(2)] public int knock_loss_times;
		[ProtoMember(3)] public int left_knock_team;
		[ProtoMember(4)] public int left_tick;
		[ProtoMember(5)] public int is_enroll;
	}
	[ProtoContract]
	public class Proto80101507
	{
		[ProtoMember(1)] public int promot_turns;
		[ProtoMember(2)] public int stop_turns;
		[ProtoMember(3)] public int left_tick;
		[ProtoMember(4)] public int is_start;
	}
	[ProtoContract]
	public class Proto80101508
	{
		/// <summary>
		/// self_team and attack_team are nested messages, so they stay null when the frame lacks
		/// them.
		/// </summary>
		[ProtoMember(1)] public ProtoTravelTeam self_team;
		[ProtoMember(2)] public ProtoTravelTeam attack_team;
		[ProtoMember(3)] public List<ProtoTeamer> self_teamer_list = new List<ProtoTeamer>();
		[ProtoMember(4)] public List<ProtoTeamer> attack_teamer_list = new List<ProtoTeamer>();
		[ProtoMember(5)] public int left_tick;
	}
	[ProtoContract]
	public class Proto80400322
	{
		[ProtoMember(1)] public int state;
		[ProtoMember(2)] public long role;
		[ProtoMember(3)] public long id;
	}
	[ProtoContract]
	public class Proto80400323
	{
		[ProtoMember(1)] public long league;
		[ProtoMember(2)] public long id;
	}
	[ProtoContract]
	public class Proto80400324
	{
		[ProtoMember(1)] public List<PTLeagueItem> league_list = new List<PTLeagueItem>();
		[ProtoMember(2)] public long win;
		[ProtoMember(3)] public long self;
		[ProtoMember(4)] public int turn;
	}
	[ProtoContract]
	public class Proto80400325
	{
		[ProtoMember(1)] public int left_time;
		[ProtoMember(2)] public List<PTLeagueItem> league_list = new List<PTLeagueItem>();
	}
	/// <summary>
	/// From here on the classes are the nested entry types used by the messages above.
	/// </summary>
	[ProtoContract]
	public class ProtoMilitaryExploit
	{
		[ProtoMember(1)] public int turns;
		[ProtoMember(2)] public string team_name;
		[ProtoMember(3)] public int win;
		[ProtoMember(4)] public int lose;
	}
	[ProtoContract]
	public class ProtoPromotRound
	{
		[ProtoMember(1)] public int promot_turns;
		[ProtoMember(2)] public int fight_result;
		[ProtoMember(3)] public List<ProtoPromotGame> games = new List<ProtoPromotGame>();
	}
	/// <summary>
	/// turns is an int under tag 1, and result is a long under tag 2.
	/// </summary>
	[ProtoContract] public class ProtoPromotGame { [ProtoMember(1)] public int turns; [ProtoMember(2)] public long result; }
	[ProtoContract]
	public class ProtoTeamer
	{
		[ProtoMember(1)] public int role_career;
		[ProtoMember(2)] public string role_name;
		[ProtoMember(3)] public int role_level;
		[ProtoMember(4)] public int role_force;
	}
	[ProtoContract]
	public class ProtoTopWarRank
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public string role_name;
		[ProtoMember(3)] public string faction_name;
		[ProtoMember(4)] public int force;
		[ProtoMember(5)] public int kill;
		[ProtoMember(6)] public int score;
	}
	[ProtoContract]
	public class ProtoTravPeakWorth
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public string team_name;
		[ProtoMember(3)] public int team_force;
		[ProtoMember(4)] public int worth;
	}
	[ProtoContract]
	public class ProtoTravelPeakBet
	{
		[ProtoMember(1)] public int turn;
		[ProtoMember(2)] public string team_name;
		[ProtoMember(3)] public int num;
	}
	[ProtoContract]
	public class ProtoTravelTeam
	{
		[ProtoMember(1)] public long team_id;
		[ProtoMember(2)] public string team_name;
		[ProtoMember(3)] public string leader_name;
		[ProtoMember(4)] public int team_force;
		[ProtoMember(5)] public string server_name;
		[ProtoMember(6)] public int teamer_amount;
		[ProtoMember(7)] public int team_icon;
	}
}
