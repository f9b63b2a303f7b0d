/*
 * Computes where ids move when a face turns, using fixed tables. Each face has a pair of arrays
 * holding the same ids in two orders: one is read for positive angles, the other for zero or
 * negative angles. A lookup finds an id's position in the chosen array and returns the entry a
 * fixed number of places further on, wrapping past the end. ChangeID_S uses 12-entry tables, while
 * ChangeID_B and ChangeId_Ec use 8-entry ones. Each returns the new ids in the order of the array
 * it hands back through its ref parameter.
 */
using System.Collections.Generic;

public static class IdRotation
{
    public static int[] Now_data_S;
    public static int[] Now_data_EC;
    public static int[] Now_data_B;
    public static List<int> Now_Change_S;
    public static List<int> Now_Change_EC;
    public static List<int> Now_Change_B;

    //xyz<->i
    static int[] data_E1 = new int[] { 0, 1, 2, 5, 8, 7, 6, 3 };
    static int[] data_E  = new int[] { 2, 1, 0, 3, 6, 7, 8, 5 };

    static int[] data_U1 = new int[] { 6, 7, 8, 36, 37, 38, 16, 17, 18, 26, 27, 28 };
    static int[] data_U  = new int[] { 8, 7, 6, 28, 27, 26, 18, 17, 16, 38, 37, 36 };

    static int[] data_D1 = new int[] { 12, 11, 10, 32, 31, 30, 2, 1, 0, 22, 21, 20 };
    static int[] data_D  = new int[] { 10, 11, 12, 20, 21, 22, 0, 1, 2, 30, 31, 32 };

    static int[] data_F1 = new int[] { 52, 51, 50, 30, 33, 36, 42, 41, 40, 28, 25, 22 };
    static int[] data_F  = new int[] { 50, 51, 52, 22, 25, 28, 40, 41, 42, 36, 33, 30 };

    static int[] data_B1 = new int[] { 56, 57, 58, 20, 23, 26, 46, 47, 48, 38, 35, 32 };
    static int[] data_B  = new int[] { 58, 57, 56, 32, 35, 38, 48, 47, 46, 26, 23, 20 };

    static int[] data_L1 = new int[] { 58, 55, 52, 0, 3, 6, 40, 43, 46, 18, 15, 12 };
    static int[] data_L  = new int[] { 52, 55, 58, 12, 15, 18, 46, 43, 40, 6, 3, 0 };

    static int[] data_R1 = new int[] { 50, 53, 56, 10, 13, 16, 48, 45, 42, 8, 5, 2 };
    static int[] data_R  = new int[] { 56, 53, 50, 2, 5, 8, 42, 45, 48, 16, 13, 10 };

    //EC<->i
    static int[] Bdata_U1 = new int[] { 6, 7, 8, 37, 16, 17, 18, 27 };
    static int[] Bdata_U  = new int[] { 8, 7, 6, 27, 18, 17, 16, 37 };

    static int[] Bdata_D1 = new int[] { 12, 11, 10, 57, 2, 1, 0, 47 };
    static int[] Bdata_D  = new int[] { 10, 11, 12, 47, 0, 1, 2, 57 };

    static int[] Bdata_F1 = new int[] { 0, 1, 2, 5, 8, 7, 6, 3 };
    static int[] Bdata_F  = new int[] { 2, 1, 0, 3, 6, 7, 8, 5 };

    static int[] Bdata_B1 = new int[] { 10, 11, 12, 15, 18, 17, 16, 13 };
    static int[] Bdata_B  = new int[] { 12, 11, 10, 13, 16, 17, 18, 15 };

    static int[] Bdata_R1 = new int[] { 2, 57, 10, 13, 16, 37, 8, 5 };
    static int[] Bdata_R  = new int[] { 10, 57, 2, 5, 8, 37, 16, 13 };

    static int[] Bdata_L1 = new int[] { 12, 47, 0, 3, 6, 27, 18, 15 };
    static int[] Bdata_L  = new int[] { 0, 47, 12, 15, 18, 27, 6, 3 };






    //普通cube
    public static int TcIdRotationIn_FBLR(int centerId, int[] data1, int[] data, int angle)
    {
        // Angle 0 and negative angles read data1, and positive angles read data. Exactly ±90 moves
        // one step; any other angle moves two.
        bool offset = angle > 0 ? false : true;
        int movetimes = (angle == 90 || angle == -90) ? 1 : 2;

        int id = centerId;

        int Index = -1;

        int[] d1 = data1;
        int[] d = data;

        int[] newData = offset ? d1 : d;

        // The first match wins. An id missing from the table returns -1.
        for (int i = 0; i < newData.Length; i++)
        {
            if (newData[i] == id)
            {
                Index = i;
                break;
            }
        }

        if (Index == -1)
        {
            return Index;
        }
        // Three places per step is a quarter of a 12-entry ring. Example with data_F: 52 is at
        // index 2, so angle 90 gives index 5 and returns 28, and angle 180 gives index 8 and
        // returns 42. Angle -90 reads data_F1, where 52 sits at 0, giving index 3 and 30.
        Index = Index + 3 * movetimes;
        // One subtraction is enough, because the shift is at most six on a 12-entry table.
        Index = Index > (newData.Length - 1) ? (Index - newData.Length) : Index;
        return newData[Index];
    }

    public static int TcIdRotationIn_EC(int centerId, int[] data1, int[] data, int angle)
    {
        bool offset = angle > 0 ? false : true;
        int movetimes = (angle == 90 || angle == -90) ? 1 : 2;

        // Only the last digit is looked up. The tens part of centerId is added back to the result.
        int id = centerId % 10;

        int Index = -1;

        int[] d1 = data1;
        int[] d = data;

        int[] newData = offset ? d1 : d;

        for (int i = 0; i < newData.Length; i++)
        {
            if (newData[i] == id)
            {
                Index = i;
                break;
            }
        }

        if (Index == -1)
        {
            return Index;
        }
        // Two places per step on an 8-entry ring. Example with data_E and centerId 12 at angle 90:
        // id 2 is at index 0, moves to 2, reads 0, and the method returns 10.
        Index = Index + 2 * movetimes;
        Index = Index > (newData.Length - 1) ? (Index - newData.Length) : Index;
        return (centerId / 10 ) * 10 + newData[Index];
    }

    //标准cube
    public static int TcIdRotationIn_B(int centerId, int[] data1, int[] data, int angle)
    {
        // Same table choice and step count as TcIdRotationIn_FBLR, but two places per step for
        // 8-entry tables.
        bool offset = angle > 0 ? false : true;
        int movetimes = (angle == 90 || angle == -90) ? 1 : 2;

        int id = centerId;

        int Index = -1;

        int[] d1 = data1;
        int[] d = data;

        int[] newData = offset ? d1 : d;

        for (int i = 0; i < newData.Length; i++)
        {
            if (newData[i] == id)
            {
                Index = i;
                break;
            }
        }

        if (Index == -1)
        {
            return Index;
        }
        // Example with Bdata_R at angle 90: 57 sits at index 1, moves to 3, and returns 5. At -90,
        // Bdata_R1 also has 57 at index 1, and the method returns 13.
        Index = Index + 2 * movetimes;
        Index = Index > (newData.Length - 1) ? (Index - newData.Length) : Index;
        return newData[Index];
    }
    
    /// <summary>
    /// 普通cube
    /// </summary>
    public static List<int> ChangeID_S(int centerId, int angle, ref int[] data_S)
    {
        // The tens digit of centerId selects the table pair, 0 to 5; any other value leaves data_S
        // unchanged and returns an empty list. Every pair holds the same ids in both arrays, so no
        // lookup here returns -1, and changeList[i] is the new id of data_S[i].
        int getIndex = centerId / 10;
        List<int> changeList = new List<int>();
        int changeTemp = 0;
        switch (getIndex)
        {
            case 0:
                // data_S now refers to the shared static array itself, not a copy.
                data_S = data_F;
                foreach (int d in data_S)
                {
                    changeTemp = TcIdRotationIn_FBLR(d, data_F1, data_F, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 1:
                data_S = data_B;
                foreach (int d in data_S)
                {
                    changeTemp = TcIdRotationIn_FBLR(d, data_B1, data_B, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 2:
                data_S = data_L;
                foreach (int d in data_S)
                {
                    changeTemp = TcIdRotationIn_FBLR(d, data_L1, data_L, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 3:
                data_S = data_R;
                foreach (int d in data_S)
                {
                    changeTemp = TcIdRotationIn_FBLR(d, data_R1, data_R, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 4:
                data_S = data_U;
                foreach (int d in data_S)
                {
                    changeTemp = TcIdRotationIn_FBLR(d, data_U1, data_U, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 5:
                data_S = data_D;
                foreach (int d in data_S)
                {
                    changeTemp = TcIdRotationIn_FBLR(d, data_D1, data_D, angle);
                    changeList.Add(changeTemp);
                }
                break;
        }
        return changeList;
    }

    /// <summary>
    /// 金字塔类型
    /// </summary>
    public static List<int> ChangeId_Ec(int centerId, int angle, ref int[] data_EC)
    {
        // Uses the same table for every centerId. The entries are single digits, so the tens part
        // of centerId is added after the lookup. For centerId 32 at angle 90, entry 2 becomes 0
        // and is returned as 30.
        data_EC = data_E;
        List<int> changeList = new List<int>();
        int changeTemp = 0;
        foreach (int d in data_E)
        {
            changeTemp = TcIdRotationIn_EC(d, data_E1, data_E, angle);
            changeList.Add(changeTemp + centerId / 10 *10 );
        }
        return changeList;
    }

    /// <summary>
    /// 标准类cube
    /// </summary>
    public static List<int> ChangeID_B(int centerId,int angle,ref int[] Bdata_S)
    {
        // Selects the table by tens digit as ChangeID_S does, but with 8-entry tables. Values
        // outside 0 to 5 likewise leave the ref untouched and return an empty list.
        int getIndex = centerId / 10;
        List<int> changeList = new List<int>();
        int changeTemp = 0;
        switch (getIndex)
        {
            case 0:
                Bdata_S = Bdata_F;
                foreach (int d in Bdata_S)
                {
                    changeTemp = TcIdRotationIn_B(d, Bdata_F1, Bdata_F, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 1:
                Bdata_S = Bdata_B;
                foreach (int d in Bdata_S)
                {
                    changeTemp = TcIdRotationIn_B(d, Bdata_B1, Bdata_B, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 2:
                Bdata_S = Bdata_L;
                foreach (int d in Bdata_S)
                {
                    changeTemp = TcIdRotationIn_B(d, Bdata_L1, Bdata_L, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 3:
                Bdata_S = Bdata_R;
                foreach (int d in Bdata_S)
                {
                    changeTemp = TcIdRotationIn_B(d, Bdata_R1, Bdata_R, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 4:
                Bdata_S = Bdata_U;
                foreach (int d in Bdata_S)
                {
                    changeTemp = TcIdRotationIn_B(d, Bdata_U1, Bdata_U, angle);
                    changeList.Add(changeTemp);
                }
                break;
            case 5:
                Bdata_S = Bdata_D;
                foreach (int d in Bdata_S)
                {
                    changeTemp = TcIdRotationIn_B(d, Bdata_D1, Bdata_D, angle);
                    changeList.Add(changeTemp);
                }
                break;
        }
        return changeList;
    }


}
