/// <summary>
/// The menus of the MainMenu scene; each names the object that holds that menu.
/// </summary>
public enum MenuID {
	MenuMain,
	MenuSelectGameMode,
	MenuOptions,
	MenuSelectTeams,
	MenuCareer,
	MenuSelectCareerTeam,
	MenuTable,
	MenuFixtures
}
