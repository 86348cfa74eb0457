/*
 * Static display tables. playerBiker and playerName list the same six riders in the same order.
 * countryFlagName and countryName are parallel six-entry arrays, and every rider's countryID lies
 * between 0 and 5.
 */
using UnityEngine;

public class BikerData : MonoBehaviour {

    public static Biker[] playerBiker = {
        new Biker("Freddie", 0, "25", "6'10\"", "151"),
        new Biker("Barry", 1, "28", "5'6\"", "140"),
        new Biker("Phil", 2, "31", "5'8\"", "144"),
        new Biker("Geoff", 3, "26", "5'5\"", "137"),
        new Biker("Leslie", 4, "29", "6'11\"", "153"),
        new Biker("Rossi", 5, "27", "5'4\"", "135")
    };

    public static string[] playerName = {
        "Freddie", "Barry", "Phil", "Geoff", "Leslie", "Rossi"
    };


    public static string[] aiNameList = { "Lorenzo", "Rossi", "Daniel", "Drew", "Earl", "Doohan", "Hiram", "Levi", "Tony" };
    public static string[] countryFlagName = { "flag_holland", "FRA", "GER", "ITA", "UK", "USA" };
    public static string[] countryName = { "Holland", "France", "Germany", "Italy", "UK", "USA" };

  
	
}
