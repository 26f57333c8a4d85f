/*
 * Each name is also the sound name that AudioAssistant plays.
 */
public enum AUDIO_IN_GAME
{
    crashed_countdown,
    UI_upgrade_crew,
    UI_setting_profile,
    UI_Select_crew,
    UI_voice_start,
    UI_start_loading_done,
    crew_open_box
}
