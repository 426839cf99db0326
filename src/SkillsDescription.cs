using System.Collections.Generic;
using UnityEngine;

public class SkillsDescription
{
	// NOTE: Кэш для информации о скиллах.
	private static Dictionary<SkillType.Skill, string> names = new Dictionary<SkillType.Skill, string>();
	private static Dictionary<SkillType.Skill, string> descriptions = new Dictionary<SkillType.Skill, string>();
	
	public SkillsDescription ()
	{
	}

	/// <summary>
	/// Вызвать инициализацию данных про навыки. Данные загружаются из файла "skillsData.csv".
	/// </summary>
	public static void Init()
	{
		//NOTE: Загружаем csv файл
		var source = "skillsData";
		TextAsset textAsset = Resources.Load<TextAsset>(source);

		// NOTE: Сначала проверяем, чтобы данные не дублировались
		if (names.Count == 0)
		{
			// NOTE: Разбиваем файл csv на строки
			string allLines  = textAsset.text;
			string[] stringList = allLines.Split("\n"[0]);

			// NOTE: Заполняем данные
			// Начинаем с первой строчки
			for (int i = 1; i < stringList.Length; i++)
			{
				if (stringList[i].Trim().Length == 0)
					continue;
				// Each row needs at least three comma-separated fields: integer skill id, name,
				// description.
				var aux = stringList[i].Split(","[0]);
	
				// Add throws on a repeated id, so skill ids in the file must be unique.
				names.Add ((SkillType.Skill)(int.Parse(aux[0])), aux[1]);
				descriptions.Add ((SkillType.Skill)(int.Parse(aux[0])), aux[2]);
			}
		}
	}

	/// <summary>
	/// Возвращает описание для выбранного навыка.
	/// </summary>
	/// <returns>Строка с описанием.</returns>
	/// <param name="skillType">Тип навыка.</param>
	public static string GetSkillDescription (SkillType.Skill skillType)
	{
		// Throws KeyNotFoundException before Init or for an unknown skill, whereas GetSkillName
		// returns an empty string.
		return descriptions[skillType];
	}

	public static string GetSkillName(SkillType.Skill skillType)
	{
		if(names.ContainsKey (skillType))
		{
			return names[skillType];
		}
		else
		{
			return string.Empty;
		}
	}
}
