/// <summary>
/// Converts between int arrays and separator-joined strings.
/// </summary>
public static class CommonUtil
{
    public static int[] tointarray(string value, char sep)
    {
        string[] strarr = value.Split(sep);
        int[] arr = new int[strarr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            string t = strarr[i];
            int v;
            // Entries that fail to parse stay 0, so "3,x,5" with ',' gives [3,0,5].
            if (int.TryParse(t, out v))
            {
                arr[i] = v;
            }
        }
        return arr;
    }

    public static string intarraytostring(int[] arr, char sep)
    {
        string str = string.Empty;
        int l = arr.Length;
        for (int i = 0; i < l; i++)
        {
            // The last element gets no trailing separator, and an empty array yields an empty
            // string.
            if (i == (l - 1))
            {
                str += arr[i];
            }
            else
            {
                str = str + arr[i] + sep;
            }
        }
        return str;
    }
}
