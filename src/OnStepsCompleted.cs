/// <summary>
/// Raised by GameStepManager when its last step is done.
/// </summary>
public delegate void OnStepsCompleted();
