/*
 * Holds one skill's data as public string fields of the nested class newSkill, which outside code
 * names Skill.newSkill. Every value, numeric or not, is kept as text, and nothing here parses or
 * checks it. There is no constructor, so a field that is not assigned stays null.
 */
namespace ASOTool
{
	public class Skill
	{
		public class newSkill
		{
			public string ID;
			public string Book_id;
			public string Name;
			public string Target;
			public string Passive_type;
			public string Type;
			public string Max_Plus;
			public string Slot;
			public string Base_Duration;
			public string Additional_Duration;
			public string Cast_Time;
			public string Base_Chi;
			public string Additional_Chi;
			public string Base_min_multiplier;
			public string Additional_min_multiplier;
			public string Base_max_multiplier;
			public string Additional_max_multiplier;
			public string Base_Radius;
			public string Additional_Radius;
			public string Passive;
			public string Base_Passive;
			public string Additional_Passive;
			public string Infection_ID;
			public string Area_center;
			public string Cooldown;
			public string Poison_damage;
			public string Additional_Poison_damage;
			public string Confusion_damage;
			public string Additional_Confusion_damage;
			public string Para_damage;
			public string Additional_Para_damage;
			public string Base_Min_HP;
			public string Additional_Min_HP;
			public string Base_Max_HP;
			public string Additional_Max_HP;
		}
	}
}
