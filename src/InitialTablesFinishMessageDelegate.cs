/// <summary>
/// Told once Config has loaded its tables; internal, as Config is.
/// </summary>
internal interface InitialTablesFinishMessageDelegate {
	void tableInitialFinish(Config config);
}
