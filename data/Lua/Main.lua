-- The game's entry script: GameMain calls Main() once the bindings are registered.
function Main()
    print("Main started")
end
