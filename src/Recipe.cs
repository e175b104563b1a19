/*
 * Resolves a recipe's ingredient data into Group objects once, at construction. Null entries are
 * skipped, and an ingredient listed twice stays in the list twice.
 */
namespace SpaceCraft
{
	using System.Collections.Generic;
	using UnityEngine;

	public class Recipe
	{
		private string recipeId;
		private List<Group> ingredientsGroups;

		public Recipe(string _recipeId, List<GroupDataItem> _groupItemDatasIngredients)
		{
			recipeId = _recipeId;
			ingredientsGroups = new List<Group>();
			foreach (GroupDataItem _groupItemDataIngredient in _groupItemDatasIngredients)
			{
				if (_groupItemDataIngredient == null)
				{
					continue;
				}
				// Surrounding whitespace is trimmed from the id before lookup.
				Group _groupIngredient = GroupsHandler.GetGroupViaId(_groupItemDataIngredient.id.Trim());
				ingredientsGroups.Add(_groupIngredient);
			}
		}

		public List<Group> GetIngredientsGroupInRecipe()
		{
			return ingredientsGroups;
		}
		public string GetId()
		{
			return recipeId;
		}
	}
}
