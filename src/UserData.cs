/*
 * Holds the XML-serialized save data. DemoData keeps parallel per-box arrays of position, Euler
 * angles and id, where index i is one box, plus three single values. KeyValues keeps two pairs of
 * parallel key and value arrays.
 */
using UnityEngine;
using System.Xml.Serialization;

public class UserData {
    public struct DemoData {
        public float[] Px;
        public float[] Py;
        public float[] Pz;

        public float[] Rx;
        public float[] Ry;
        public float[] Rz;

        public int[] NowId;
        public float FormAngle;
        public int EbId;
        public int Angle;

    }
    public struct KeyValues {
        public int[] Tckey;
        public int[] TcValue;
        public int[] Ebkey;
        public int[] EbValue;

    }
    public DemoData _iUser;
    public KeyValues _Ihash;
}
