/// <summary>
/// Hears when a controller's NPCs, monsters, common objects and players are created, come into
/// view, leave it and are destroyed.
/// </summary>
public interface IObjectListener
{
    void OnNpcVisible(SceneObjectNpc npc);

    void OnNpcInVisible(SceneObjectNpc npc);

    void OnNpcCreated(SceneObjectNpc npc, SceneNpcPath[] paths, float moveSpeed, bool reverse);

    void OnNpcDestroyed(SceneObjectNpc npc);

    void OnMonsterVisible(SceneObjectMonster mst);

    void OnMonsterInVisible(SceneObjectMonster mst);

    void OnMonsterCreated(SceneObjectMonster mst);

    void OnMonsterDestroyed(SceneObjectMonster mst);

    void OnObjectVisible(SceneObjectCommon obj);

    void OnObjectInVisible(SceneObjectCommon obj);

    void OnObjectCreated(SceneObjectCommon obj);

    void OnObjectDestroyed(SceneObjectCommon obj);

    void OnPlayerVisible(SceneObjectPlayer player);

    void OnPlayerInVisible(SceneObjectPlayer player);

    void OnPlayerCreated(SceneObjectPlayer player);

    void OnPlayerDestroyed(SceneObjectPlayer player);
}
