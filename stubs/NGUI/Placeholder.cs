// Stand-in for NGUI: placeholder until the widgets are written.
public class NGUIPlaceholder_ { }
