/*
 * Holds the orientation flag and the product names, package names and keys for the overseas and
 * Chinese builds, as public static fields that any code can read or change.
 */
using UnityEngine;

public class AndroidMainfestConfig
{
	public static bool islandscape=false;
	public static string companeName = "aaaaaaaaaaa";
	public static string productName = "aaaaaaaaaaa";
	public static string packageName = "aaaaaaaaaaa";
	public static string umentKey = "aaaaaaaaaaa";
    public static string chinese_productName = "aaaaaaaaaaa";
    public static string chinese_packageName = "aaaaaaaaaaa";
    public static string chinese_umentKey = "aaaaaaaaaaa";
}
