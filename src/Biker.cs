/// <summary>
/// Holds one rider's display data: a name, a country index, and age, height and weight stored as
/// preformatted strings.
/// </summary>
public struct Biker
{
    public string name;
    public int countryID;
    public string age;
    public string height;
    public string weight;

    public Biker(string tempName, int tempCountry, string tempAge, string tempHeight, string tempWeight)
    {
        name = tempName;
        countryID = tempCountry;
        age = tempAge;
        height = tempHeight;
        weight = tempWeight;
        GameFuncShow.Instance.FuncShowLogic();
    }
}
