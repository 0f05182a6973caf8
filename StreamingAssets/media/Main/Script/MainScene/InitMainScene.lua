-- Runs when the game enters the Loading state.
InitMainSceneLoaded = true
print("InitMainScene.lua: loaded")
