/// <summary>
/// Each member carries a KeyValue attribute whose text, not the member name, is its key, e.g.
/// KEY_HOME_IDLE carries "home_standby_001". Members are numbered implicitly from NONE at 0, so
/// KEY_HOME_DOOR_OPEN is 6 and inserting a member shifts every later value.
/// KEY_ST_OFFICE_DAILYTASK, the KEY_STREET_* members and KEY_GYM_JUMP all carry
/// "st_street_car_starting_001", so they yield the same string and that string does not lead back
/// to a single member. Groups follow text prefixes such as home, gym, st_, de_ and ma_.
/// </summary>
public enum KEY_ANIM_LIST
{
    [KeyValue("None")]
    NONE = 0,
    [KeyValue("Default")]
    KEY_DFAULT,
    [KeyValue("Idle")]
    KEY_IDLE,
    [KeyValue("Select")]
    KEY_SELECT,
    [KeyValue("Play")]
    KEY_PLAY,
    [KeyValue("Move")]
    KEY_MOVE,
    [KeyValue("home_door_open_001")]
    KEY_HOME_DOOR_OPEN,
    [KeyValue("home_finish_idle")]
    KEY_HOME_FINISH_IDLE,
    [KeyValue("home_standby_001")]
    KEY_HOME_IDLE,
    [KeyValue("home_move_001")]
    KEY_HOME_MOVE,

    [KeyValue("gym_running_001")]
    KEY_GYM_RUNNING,
    [KeyValue("gym_stretch_001")]
    KEY_GYM_STRETCH,
    [KeyValue("gym_cycle_001")]
    KEY_GYM_CYCLE,
    [KeyValue("gym_legPress_001")]
    KEY_GYM_LEGPRESS,
    [KeyValue("gym_trampolin_001")]
    KEY_GYM_TRAMPOLIN,
    [KeyValue("gym_benchpress_001")]
    KEY_GYM_BENCHPRESS,

    [KeyValue("npc06_01_street_idle_001")]
    KEY_STREET_DOG_IDLE01,
    [KeyValue("npc06_01_street_idle_002")]
    KEY_STREET_DOG_IDLE02,
    [KeyValue("npc06_01_street_active_001")]
    KEY_STREET_DOG_ACTIVE_IDLE001,


    [KeyValue("st_home_game_001")]
    KEY_ST_HOME_GAME,
    [KeyValue("st_home_tv_001")]
    KEY_ST_HOME_MOVIE,
    [KeyValue("st_home_sleep_001")]
    KEY_ST_HOME_SLEEP,
    [KeyValue("st_home_rc_001")]
    KEY_ST_HOME_RC,
    [KeyValue("st_home_music_001")]
    KEY_ST_HOME_MUSIC,
    [KeyValue("st_home_drone_001")]
    KEY_ST_HOME_DRONE,

    [KeyValue("st_office_notebook_001")]
    KEY_ST_OFFICE_NOTEBOOK,
    [KeyValue("st_office_meeting_001")]
    KEY_ST_OFFICE_MEETING,
    [KeyValue("st_office_approve_001")]
    KEY_ST_OFFICE_APPROVE,
    [KeyValue("st_street_car_starting_001")]
    KEY_ST_OFFICE_DAILYTASK,
    [KeyValue("st_office_review_001")]
    KEY_ST_OFFICE_REVIEW,
    [KeyValue("st_office_cellphone_001")]
    KEY_ST_OFFICE_PHONE,
    [KeyValue("st_office_golf_001")]
    KEY_ST_OFFICE_GOLF,

    [KeyValue("st_street_car_starting_001")]
    KEY_STREET_STORAGE,
    [KeyValue("st_street_car_starting_001")]
    KEY_STREET_REPAIR,
    [KeyValue("st_street_car_starting_001")]
    KEY_STREET_CUSTOM,
    [KeyValue("st_street_car_starting_001")]
    KEY_STREET_BUY,
    [KeyValue("st_street_car_starting_001")]
    KEY_STREET_CAR,
    [KeyValue("st_street_car_starting_001")]
    KEY_GYM_JUMP,

    [KeyValue("de_home_sleep_001")]
    KEY_DE_HOME_SLEEP,
    [KeyValue("de_home_ukulele_001")]
    KEY_DE_HOME_UKULELE,
    [KeyValue("de_home_spray_001")]
    KEY_DE_HOME_SPRAY_PLANT,
    [KeyValue("de_home_tv_001")]
    KEY_DE_HOME_WATCHING_TV,
    [KeyValue("de_home_food_001")]
    KEY_DE_HOME_EAT_FOOD,
    [KeyValue("de_home_basketball_001")]
    KEY_DE_HOME_BASKET_BALL,

    [KeyValue("de_kitchen_soup_001")]
    KEY_DE_OFFICE_SOUP,
    [KeyValue("de_kitchen_soup_idle_001")]
    KEY_DE_OFFICE_SOUP_IDLE,
    [KeyValue("de_kitchen_blender_001")]
    KEY_DE_OFFICE_BLENDER,
    [KeyValue("de_kitchen_cook_001")]
    KEY_DE_OFFICE_COOK,
    [KeyValue("de_kitchen_cut_001")]
    KEY_DE_OFFICE_CUT,
    [KeyValue("de_kitchen_plating_001")]
    KEY_DE_OFFICE_PLATING,
    [KeyValue("de_kitchen_repair_001")]
    KEY_DE_OFFICE_REPAIR,

    [KeyValue("ma_home_makeup_001")]
    KEY_MA_HOME_MAKEUP,
    [KeyValue("ma_home_pedicure_001")]
    KEY_MA_HOME_PEDICURE,
    [KeyValue("ma_home_catplay_001")]
    KEY_MA_HOME_CAT_PLAY,
    [KeyValue("ma_home_yoga_001")]
    KEY_MA_HOME_YOGA,
    [KeyValue("ma_home_reading_001")]
    KEY_MA_HOME_BOOK,
    [KeyValue("ma_home_sleep_001")]
    KEY_MA_HOME_SLEEP,

    [KeyValue("ma_office_iron_001")]
    KEY_MA_OFFICE_IRON,
    [KeyValue("ma_office_basting_001")]
    KEY_MA_OFFICE_BASTING,
    [KeyValue("ma_office_mend_001")]
    KEY_MA_OFFICE_MEND,
    [KeyValue("ma_office_photographic_001")]
    KEY_MA_OFFICE_PHOTOGRAPHIC,
    [KeyValue("ma_office_scissoring_001")]
    KEY_MA_OFFICE_SCISSORING,
    [KeyValue("ma_office_sketch_001")]
    KEY_MA_OFFICE_SKETCH,

}
