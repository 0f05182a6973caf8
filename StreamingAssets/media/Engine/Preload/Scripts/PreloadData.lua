-- Runs when the game enters the PreLoading state.
PreloadDataLoaded = true
print("PreloadData.lua: loaded")
