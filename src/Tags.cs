/*
 * Tag name constants; the arrow tag is the string "Bullets".
 */
using UnityEngine;


    public class Tags
    {
        public const string arrow = "Bullets";
		public const string target = "Target";
    }
